/*
 * Wraps a SpriteRenderer and forwards its sprite, tint, visibility and draw order, plus its world
 * bounds and transform. Each member reads or writes the renderer given to the constructor without
 * a null check.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnitySpriteRenderer : IUnityObject<SpriteRenderer>
    {
        Sprite sprite { get; set; }
        Color color { get; set; }
        bool enabled { get; set; }
        /// <summary>
        /// Within the same sorting layer, a higher order draws on top; for example, 5 covers 2.
        /// </summary>
        int sortingOrder { get; set; }
        /// <summary>
        /// This is the read-only world-space box around the drawn sprite; it changes with the
        /// sprite and the transform.
        /// </summary>
        Bounds bounds { get; }
        Transform transform { get; }
    }

    public class UnitySpriteRenderer : IUnitySpriteRenderer
    {
        private readonly SpriteRenderer renderer;

        public UnitySpriteRenderer(SpriteRenderer renderer)
        {
            this.renderer = renderer;
        }

        public SpriteRenderer Value()
        {
            return renderer;
        }

        public Sprite sprite
        {
            get { return renderer.sprite; }
            set { renderer.sprite = value; }
        }

        public Color color
        {
            get { return renderer.color; }
            set { renderer.color = value; }
        }

        public bool enabled
        {
            get { return renderer.enabled; }
            // Disabling the renderer hides the sprite but leaves the object, its colliders and its
            // scripts active.
            set { renderer.enabled = value; }
        }

        public int sortingOrder
        {
            get { return renderer.sortingOrder; }
            set { renderer.sortingOrder = value; }
        }

        public Bounds bounds
        {
            get { return renderer.bounds; }
        }

        public Transform transform
        {
            get { return renderer.transform; }
        }
    }
}
