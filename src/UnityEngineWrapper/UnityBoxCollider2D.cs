/*
 * Extends the general 2D collider wrapper with the box's size. The base keeps the same object as a
 * Collider2D for bounds and enabled. This class keeps it again as a BoxCollider2D, so size needs
 * no cast.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityBoxCollider2D : IUnityCollider2D
    {
        Vector2 size { get; set; }
    }

    public class UnityBoxCollider2D : UnityCollider2D, IUnityBoxCollider2D
    {
        private readonly BoxCollider2D boxCollider;

        public UnityBoxCollider2D(BoxCollider2D boxCollider) : base(boxCollider)
        {
            this.boxCollider = boxCollider;
        }

        public Vector2 size
        {
            get { return boxCollider.size; }
            set { boxCollider.size = value; }
        }
    }
}
