/*
 * Wraps a UI Button and exposes only its interactable flag.
 */
using UnityEngine.UI;

namespace UnityEngineWrapper
{
    public interface IUnityButton : IUnityObject<Button>
    {
        bool interactable { get; set; }
    }

    public class UnityButton : IUnityButton
    {
        private readonly Button button;

        public UnityButton(Button button)
        {
            this.button = button;
        }

        public Button Value()
        {
            return button;
        }

        public bool interactable
        {
            get { return button.interactable; }
            // Setting false stops the button responding to clicks. Reading returns the Button's
            // own flag, which does not reflect an enclosing CanvasGroup.
            set { button.interactable = value; }
        }
    }
}
