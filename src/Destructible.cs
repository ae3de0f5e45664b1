/*
 * Models a breakable object with hit points that takes combo damage, shows hit and explosion
 * effects and, once its HP drops to zero or below, launches its held Item as a projectile and
 * despawns. Awake wraps the Animator, Start builds the audio helper, and OnSpawn refills HP and
 * plays the appear animation. ReceiveAttack subtracts the damage and calls BeDestroyed, which
 * fires OnDestroy before the drop is launched.
 */
using System;
using UnityEngine;
using UnityEngineWrapper;

public class Destructible : GlowingItem, IDestructible
{
    public float hp = 2;

    [Tooltip("Keep X possitive, it will be randomly set negative in code")]
    public Vector2 minItemLaunchVel = new Vector2(1.5f, 1f);

    [Tooltip("Keep X possitive, it will be randomly set negative in code")]
    public Vector2 maxItemLaunchVel = new Vector2(3f, 3f);

    [Tooltip("The radius that affects the Projectile.minY of the spawn items to give  the effect of the items landing on differents parts of the floor")]
    public float itemLaunchRadius = 0.3f;

    [SerializeField] 
    public DestructibleAudioSO AudioSettings;

    private Item _toDrop;

    public float CurrentHP { get; private set; } = 0.0f;

    public IUnityAnimator Anim { get; private set; } = null;

    public IDestructibleAudios DestructibleAudios { get; set; }

    public Item ToDrop
    {
        get => _toDrop;
        set => _toDrop = value;
    }

    public event Action OnReceiveAttack = () => { };
    public event Action OnDestroy = () => { };

    protected override void Awake()
    {
        base.Awake();
        Anim = new UnityAnimator(GetComponent<Animator>());
    }

    protected override void Start()
    {
        DestructibleAudios = new DestructibleAudios(this, AudioSettings, ServiceLocator.AudioPlayer);
    }

    public override void OnSpawn()
    {
        base.OnSpawn();

        // HP is refilled from hp on every OnSpawn, so it is full again after each respawn.
        CurrentHP = hp;
        Anim.SetTrigger("Appear");
    }

    public void ReceiveAttack(IActor offender, IComboChainElement comboChain)
    {
        CurrentHP -= comboChain.DamageAmount;

        CreateVfx(VFX.Effect.GolpeDebil);

        //increase ComboHUD 
        HUD.Instance.IncreaseCombos(gameObject.transform.position);

        // Damage is applied before this check, so a hit that leaves exactly 0 HP destroys the
        // object; OnReceiveAttack still fires afterwards.
        if (CurrentHP <= 0.0f)
        {
            BeDestroyed();
        }

        //Fire the callback action
        OnReceiveAttack();
    }

    public void CreateVfx(VFX.Effect effect)
    {
        var fx = Sakura.Singleton<VFXsManager>.Instance.vfxSpawner.Spawn();
        fx.transform.position = Tfm.position;
        var vfx = fx.GetComponent<VFX>();
        vfx.Play(effect, VFX.OrdingInLayer.Default);
    }

    public void BeDestroyed()
    {
        //Launch the callback Action event
        OnDestroy();

        CreateVfx(VFX.Effect.Explosion);

        // One random t is shared by both axes, e.g. t = 0.5 with the defaults gives (2.25, 2); x
        // then gets a random sign.
        var outVel =
            Vector2.Lerp(minItemLaunchVel, maxItemLaunchVel, UnityEngine.Random.value);

        outVel.x *= UnityEngine.Random.value > 0.5f ? 1 : -1;

        // The same offset in [-itemLaunchRadius, itemLaunchRadius] changes the upward speed and
        // the landing height minY, so drops land at different heights around the object.
        var randRadius = Mathf.Lerp(-itemLaunchRadius, itemLaunchRadius, UnityEngine.Random.value);

        outVel.y += randRadius;

        var minY = Tfm.position.y + randRadius;

        // ToDrop must be assigned before destruction, since it is activated and launched here.
        _toDrop.gameObject.SetActive(true);

        _toDrop.Projectile.Launch(outVel, Tfm.position, minY);
        Despawn();
    }

    public UnityGameObject GetGameObject()
    {
        return new UnityGameObject(gameObject);
    }
}
