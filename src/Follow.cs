/*
 * Moves this object's Rigidbody2D after a target in FixedUpdate. Each physics step adds the
 * target's movement since the last step to a goal point, then lerps the body toward that goal, so
 * the goal keeps the body's starting offset from the target. FollowTarget must seed lastPos and
 * the goal before following starts.
 */
using Sakura;
using UnityEngine;
using UnityEngineWrapper;

public class Follow : CustomMonoBehaviour, IFollow
{
    public Transform target;
    Vector2 lastPos;
    Vector2 targetPos;
    public float damp = 6;

    public IUnityTransform Target { get; set; }
    public IUnityRigidbody2D Rbody { get; private set; }
    public bool Enabled { get { return enabled; } set { enabled = value; } }
    public float Damp { get { return damp; } set { damp = value; } }


    void Awake()
    {
        Target = new UnityTransform(target);
        Rbody = new UnityRigidbody2D(GetComponent<Rigidbody2D>());
        // A target set in the inspector is seeded as FollowTarget seeds a new one.
        if (target != null)
        {
            FollowTarget(Target);
        }
    }
    void FixedUpdate()
    {
        if (CanFollow())
        {
            PhysicsFollow();
        }
    }


    public void FollowTarget(IUnityTransform newTarget)
    {
        Target = newTarget;
        lastPos = Target.position;

        targetPos = Rbody.position;
    }
    public bool CanFollow()
    {
        return Target.transform != null;
    }
    public void PhysicsFollow()
    {
        Vector2 velocity = (Vector2)Target.position - lastPos;

        targetPos += velocity;
        // With damp 6 and a 0.02 s fixed step, the body covers 12% of the remaining gap each step.
        Vector2 pos = Vector2.Lerp(Rbody.position, targetPos, Time.fixedDeltaTime * damp);
        Rbody.MovePosition(pos);

        lastPos = Target.position;
    }

}
