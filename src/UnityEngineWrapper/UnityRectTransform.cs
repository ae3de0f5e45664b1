/*
 * Wraps a UI RectTransform and exposes only its size, upper-right offset and pivot, each read and
 * written straight through.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityRectTransform : IUnityObject<RectTransform>
    {
        /// <summary>
        /// sizeDelta is the size beyond what the anchors span. With both anchors at one point, it
        /// equals the full width and height.
        /// </summary>
        Vector2 sizeDelta { get; set; }
        /// <summary>
        /// offsetMax is the offset of the rectangle's upper-right corner from its upper-right
        /// anchor.
        /// </summary>
        Vector2 offsetMax { get; set; }
        /// <summary>
        /// The pivot is normalised from (0,0) at bottom-left to (1,1) at top-right. It sets the
        /// point that size changes grow from.
        /// </summary>
        Vector2 pivot { get; set; }
    }

    public class UnityRectTransform : IUnityRectTransform
    {
        private readonly RectTransform rectTransform;

        public UnityRectTransform(RectTransform rectTransform)
        {
            this.rectTransform = rectTransform;
        }

        public RectTransform Value()
        {
            return rectTransform;
        }

        public Vector2 sizeDelta
        {
            get { return rectTransform.sizeDelta; }
            set { rectTransform.sizeDelta = value; }
        }

        public Vector2 offsetMax
        {
            get { return rectTransform.offsetMax; }
            set { rectTransform.offsetMax = value; }
        }

        public Vector2 pivot
        {
            get { return rectTransform.pivot; }
            set { rectTransform.pivot = value; }
        }
    }
}
