// Stand-in for the Lean Touch plug-in: LeanSnapshot, a finger position recorded at an age.
using UnityEngine;

namespace Lean.Touch
{
    public class LeanSnapshot
    {
        public LeanSnapshot(float age, Vector2 screenPosition)
        {
            Age = age;
            ScreenPosition = screenPosition;
        }

        public float Age { get; private set; }

        public Vector2 ScreenPosition { get; private set; }
    }
}
