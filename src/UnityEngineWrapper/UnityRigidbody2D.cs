/*
 * Wraps a Rigidbody2D and forwards its position, velocity, body type and MovePosition. Moving the
 * body through these goes through the physics engine rather than the transform.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityRigidbody2D : IUnityObject<Rigidbody2D>
    {
        Vector2 position { get; set; }
        Vector2 velocity { get; set; }
        RigidbodyType2D bodyType { get; set; }
        void MovePosition(Vector2 position);
    }

    public class UnityRigidbody2D : IUnityRigidbody2D
    {
        private readonly Rigidbody2D rigidbody;

        public UnityRigidbody2D(Rigidbody2D rigidbody)
        {
            this.rigidbody = rigidbody;
        }

        public Rigidbody2D Value()
        {
            return rigidbody;
        }

        public Vector2 position
        {
            get { return rigidbody.position; }
            // Setting position places the body there at the next physics step and skips
            // interpolation. MovePosition instead moves it over that step.
            set { rigidbody.position = value; }
        }

        public Vector2 velocity
        {
            get { return rigidbody.velocity; }
            // Velocity is in world units per second. On a Static body it has no effect.
            set { rigidbody.velocity = value; }
        }

        public RigidbodyType2D bodyType
        {
            get { return rigidbody.bodyType; }
            // Static bodies never move. Kinematic bodies keep their velocity but ignore forces and
            // gravity. Dynamic bodies respond to both.
            set { rigidbody.bodyType = value; }
        }

        public void MovePosition(Vector2 position)
        {
            // MovePosition suits Kinematic bodies moved in FixedUpdate. The body travels to the
            // target during the next step instead of jumping there.
            rigidbody.MovePosition(position);
        }
    }
}
