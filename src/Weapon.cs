/*
 * A weapon the hero can pick up, with durability. Once it has landed, it is grabbed while the
 * hero's collider stays in its trigger and the hero holds no weapon. The hero's GrabWeapon then
 * takes it and the glow is removed. Each enemy hit subtracts the first combo element's damage. At
 * zero or below, the hero loses the weapon and it returns to its pool or is destroyed.
 */
using UnityEngine;
using UnityEngineWrapper;

[RequireComponent(typeof(Projectile))]
public class Weapon : GlowingItem, IWeapon
{
    public ComboSettingsSO comboSettings;
    [Tooltip("Every time an enemy is hit with the weapon, the damage is substracted from the durability and when it reaches 0 the weapon gets destroyed")]
    public float durability;

    public IComboSettingsSO ComboSettings
    {
        get
        {
            return comboSettings;
        }
    }
    public IComboChainElement ComboNode
    {
        get
        {
            return ComboSettings.ComboChainValues[0];
        }
    }
    public float Durability { get { return durability; } }
    public float CurrentDurability { get; private set; }

    public bool Grabbed { get; private set; }
    public IUnityCollider2D Trigger { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Trigger = new UnityCollider2D(GetComponent<Collider2D>());
        Initialize();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (CanBeGrabbed(other))
        {
            BeGrabbed();
        }
    }

    public override void OnSpawn()
    {
        base.OnSpawn();
        // Turns back on the projectile that GrabbedByPlayer disabled, so a respawned weapon can
        // fly again.
        Projectile.SetEnabled(true);
        Initialize();
    }
    
    public bool CanBeGrabbed(Collider2D other)
    {
        return Projectile.Landed &&
                   other.CompareTag("Hero") &&
                   Hero.Instance.CurrentWeapon == null;
    }

    public void BeGrabbed()
    {
        Hero.Instance.GrabWeapon(this);
        RemoveGlow();
    }

    public void Initialize()
    {
        Trigger.enabled = true;
        CurrentDurability = Durability;
    }

    public void DamagedEnemyWithWeapon()
    {
        // Durability 10 with damage 4 goes 6, 2, then -2, so the third hit breaks it.
        CurrentDurability -= ComboSettings.ComboChainValues[0].DamageAmount;
        if (CurrentDurability <= 0)
        {
            Break();
        }
    }

    public void GrabbedByPlayer(IUnityTransform parent)
    {
        Tfm.SetParent(parent.transform);
        Projectile.SetEnabled(false);
        // Scale (1,-1,1) flips the held weapon on local Y; disabling the trigger stops further
        // grab checks while it is held.
        Tfm.localScale = new Vector3(1f, -1f, 1f);
        Tfm.localPosition = Vector3.zero;
        Tfm.localRotation = Quaternion.identity;
        Trigger.enabled = false;
    }

    public void Break()
    {
        // The hero drops the weapon first; Destroy is used only when no pool owns it.
        Hero.Instance.LoseWeapon();
        
        if (Pool != null)
        {
            Pool.Despawn(GO.gameObject);
        }
        else
        {
            Destroy(GO.gameObject);
        }
    }
}
