/*
 * Base wrapper for 2D colliders. It holds the Collider2D given to it and forwards bounds and
 * enabled. The box and circle wrappers derive from it, so code holding IUnityCollider2D can work
 * with either.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityCollider2D : IUnityObject<Collider2D>
    {
        Bounds bounds { get; }
        bool enabled { get; set; }
    }

    public class UnityCollider2D : IUnityCollider2D
    {
        private readonly Collider2D collider;

        public UnityCollider2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D Value()
        {
            return collider;
        }

        public Bounds bounds
        {
            // Unity computes this box in world space and aligns it to the axes around the
            // collider.
            get { return collider.bounds; }
        }

        public bool enabled
        {
            get { return collider.enabled; }
            set { collider.enabled = value; }
        }
    }
}
