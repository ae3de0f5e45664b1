/*
 * Turns a projectile into an attack. Its AttackTrigger gets the first node of the combo settings,
 * and the launch velocity is mirrored by the shooter's facing side. When constant velocity is set,
 * it is reapplied every physics step until landing. The first bounce starts the sprite flashing
 * with a despawn callback.
 */
using UnityEngine;
using UnityEngine.Assertions;
using Sakura;
using UnityEngineWrapper;

[RequireComponent(typeof(AttackTrigger))]
public class ProjectileAttack : Projectile, IProjectileAttack
{
    [Header("Projectile Attack")]
    public ComboSettingsSO comboSettings;
    public bool constantVel;
    public Vector2 launchVel = new Vector2 (3f, 0);
    public float flashInterval = 0.2f;
    public int flashTimes = 8;

    public ISpriteFlasher Flasher { get; private set; }
    public bool ConstantVel { get { return constantVel; } }
    public IAttackTrigger AtkTrig { get; private set; }
    public override Vector2 LaunchVel 
    { 
        get 
        { 
            var vel = launchVel;
            // With launchVel (3, 0) and a facing side of -1, the velocity is (-3, 0).
            vel.x *= AtkTrig.actor.FacingSide;
            return vel;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Flasher = new SpriteFlasher(Rdr, flashInterval, flashTimes);
        AtkTrig = GetComponent<AttackTrigger>();
        AtkTrig.ComboChain = comboSettings.comboChainValues[0];
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (CanApplyConstantVel())
            ApplyLaunchVel();
    }
        
    public void Launch(IActor shooter, Vector2 pos, float minY)
    {
        // The shooter is set first because the LaunchVel getter reads it.
        AtkTrig.actor = shooter;
        Launch(LaunchVel, pos, minY);
    }
    

    public bool CanApplyConstantVel()
    {
        return constantVel && !Landed;
    }

    public override void Bounce()
    {
        base.Bounce();
        Flasher.StartFlashing(this, () => AtkTrig.Despawn(), null);
    }
        
}
