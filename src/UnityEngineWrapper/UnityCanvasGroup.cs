/*
 * Wraps a CanvasGroup, whose three settings affect every UI element beneath it together. Each
 * property reads or writes the group given to the constructor directly.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityCanvasGroup : IUnityObject<CanvasGroup>
    {
        /// <summary>
        /// Alpha multiplies the opacity of every graphic under the group, from 0 (invisible) to 1.
        /// At 0 the children still take input unless interactable or blocksRaycasts is also
        /// cleared.
        /// </summary>
        float alpha { get; set; }
        bool interactable { get; set; }
        /// <summary>
        /// When false, clicks pass through the group to whatever lies behind it.
        /// </summary>
        bool blocksRaycasts { get; set; }
    }

    public class UnityCanvasGroup : IUnityCanvasGroup
    {
        private readonly CanvasGroup canvasGroup;

        public UnityCanvasGroup(CanvasGroup canvasGroup)
        {
            this.canvasGroup = canvasGroup;
        }

        public CanvasGroup Value()
        {
            return canvasGroup;
        }

        public float alpha
        {
            get { return canvasGroup.alpha; }
            set { canvasGroup.alpha = value; }
        }

        public bool interactable
        {
            get { return canvasGroup.interactable; }
            set { canvasGroup.interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return canvasGroup.blocksRaycasts; }
            set { canvasGroup.blocksRaycasts = value; }
        }
    }
}
