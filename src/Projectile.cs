/*
 * Moves a 2D projectile by physics through wrapped Unity components that Awake creates, so Awake
 * must run before Launch. Launch resets the bounce state and sets the starting velocity. Each
 * physics step then checks for a fall below MinY: the first such hit bounces the projectile, and
 * the second makes it land as a still, kinematic body. When KeepInLevelArea is set, its position
 * is also clamped inside the level area every step.
 */
using UnityEngine;
using UnityEngine.Assertions;
using Sakura;
using UnityEngineWrapper;

public class Projectile : CustomMonoBehaviour, IProjectile
{
    public IUnityTransform Tfm { get; private set; }
    public IUnityRigidbody2D Rbody { get; private set; }
    public IUnityAnimator Anim { get; private set; }
    public IUnitySpriteRenderer Rdr { get; private set; }
    public virtual Vector2 LaunchVel { get; protected set; }
    public float MinY { get; private set; }
    public bool Bounced { get; private set; }
    public bool Landed { get; private set; }
    public bool KeepInLevelArea { get; set; }

    protected virtual void Awake()
    {
        Tfm = new UnityTransform(transform);
        Rbody = new UnityRigidbody2D(GetComponent<Rigidbody2D>());
        Anim = new UnityAnimator(GetComponent<Animator>());
        Rdr = new UnitySpriteRenderer(GetComponent<SpriteRenderer>());
    }

    protected virtual void FixedUpdate()
    {
        if (CanHitFloor())
            HitFloor();
        if (KeepInLevelArea)
            EnforceInLevelArea();
    }

    public void Launch(Vector2 launchVel, Vector2 pos, float minY)
    {
        LaunchVel = launchVel;
        // Resetting these flags lets a reused projectile bounce and land again, and the Dynamic
        // body type undoes the kinematic body left by an earlier Land.
        Bounced = false;
        Landed = false;
        MinY = minY;
        Tfm.position = pos;
        Rbody.bodyType = RigidbodyType2D.Dynamic;
        ApplyLaunchVel();
        if (Anim.Value() != null)
            Anim.Play("Launch");
    }

    public void ApplyLaunchVel()
    {
        Rbody.velocity = LaunchVel;
    }

    public bool CanHitFloor()
    {
        // Requiring downward velocity stops a bounced projectile that is still below MinY but
        // rising from counting as a second hit.
        return Rbody.position.y < MinY && Rbody.velocity.y < 0;
    }

    public void HitFloor()
    {
        if (Bounced)
            Land();
        else
            Bounce();
    }

    public void Land()
    {
        Landed = true;
        Rbody.bodyType = RigidbodyType2D.Kinematic;
        Rbody.velocity = Vector2.zero;
        if (Anim.Value() != null)
            Anim.Stop();
    }

    public virtual void Bounce()
    {
        Bounced = true;
        var vel = Rbody.velocity;
        // A velocity of (4, -8) becomes (2, 6).
        vel.x *= 0.5f;
        vel.y *= -0.75f;
        Rbody.velocity = vel;
    }

    public void EnforceInLevelArea()
    {
        var clamped = Singleton<LevelInformation>.Instance.ClampInsideArea(Rbody.position);
        Rbody.position = clamped;
    }

    public void SetEnabled(bool activeSelf)
    {
        enabled = activeSelf;
    }
}
