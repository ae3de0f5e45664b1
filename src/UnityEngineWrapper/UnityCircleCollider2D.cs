/*
 * Extends the general 2D collider wrapper with the circle's radius. It keeps the collider typed as
 * a CircleCollider2D, while the base serves bounds and enabled from the same object.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityCircleCollider2D : IUnityCollider2D
    {
        float radius { get; set; }
    }

    public class UnityCircleCollider2D : UnityCollider2D, IUnityCircleCollider2D
    {
        private readonly CircleCollider2D circleCollider;

        public UnityCircleCollider2D(CircleCollider2D circleCollider) : base(circleCollider)
        {
            this.circleCollider = circleCollider;
        }

        public float radius
        {
            get { return circleCollider.radius; }
            // The radius is in local units, and the transform's scale applies before it affects
            // contacts.
            set { circleCollider.radius = value; }
        }
    }
}
