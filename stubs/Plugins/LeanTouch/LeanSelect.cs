// Stand-in for the Lean Touch plug-in: LeanSelect, which selects the selectable object under a
// finger.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanSelect : MonoBehaviour
    {
        /// <summary>
        /// The game has no selectable objects, so no finger ever finds one: nothing is selected.
        /// </summary>
        public void Select(LeanFinger finger)
        {
        }
    }
}
