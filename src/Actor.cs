/*
 * Base for pooled game characters: it wraps its Unity components at Awake, tracks health, facing
 * and pause state, and turns incoming combo hits into damage, a facing change, a hit effect and
 * either a stagger or a defeat. Awake builds the wrappers and the rig. Start marks the actor
 * started and calls Initialize, and later spawns from the pool re-run Initialize through OnSpawn.
 * While unpaused, Update keeps the Z position current. FixedUpdate runs the current state and any
 * pending knockback impulse, which decays each physics step while the floor point is kept inside
 * the level area.
 */
#region Usings
using UnityEngine;
using UnityEngineWrapper;
using Sakura;
using System;
using System.Collections.Generic;
#endregion

#pragma warning disable 0108

public class Actor : APooledObject, IActor 
{
    #region GameObjects
    public IUnityGameObject GO { get; protected set; }
    public IUnityTransform Tfm { get; protected set; }
    public IUnityRigidbody2D Rbody { get; set; }
    public IUnityAnimator Anim { get; set; }
    public List<IUnitySpriteRenderer> Rdrs { get; protected set; }
    /// <summary>
    /// Local scale captured in Awake before any flip; every facing change rebuilds the scale from
    /// this value, so flips never compound.
    /// </summary>
    public Vector2 NaturalScale { get; private set; }
    public IUnityCollider2D VulnerableZone { get; set; }
    #endregion

    public Vector2 Position
    {
        get { return Rbody.position; }
    }

    #region Components
    public virtual float CurrentHP { get; set; }
    public virtual float CurrentHpPercent { get; set; }
    public bool IsDefeated { get; set; }
    public IActorZPositionUpdater ZPositionUpdater { get; protected set; }
    public IActorRig Rig { get; private set; }
    public virtual IActorState State { get; protected set; }
    #endregion

    #region Facing Sides
    [Tooltip("Activate if the actor is facing left in the spritesheet")]
    public bool startsLeft;

    /// <summary>
    /// -1 when the sprite art faces left, 1 otherwise; ChangeFacingSide multiplies by it so a
    /// requested side is relative to the art.
    /// </summary>
    public int NaturalFacingSide
    {
        get { return startsLeft ? -1 : 1; }
    }
    public int FacingSide { get; protected set; }
    #endregion

    #region Floor Reference
    /// <summary>
    /// Vertical distance from the rigidbody position down to the actor's feet; FloorY,
    /// FloorPosition, SetPositionAtFloor and both level clamps convert between body and floor with
    /// it.
    /// </summary>
    [Range(-1, 0)]
    public float floorOffset = -1f;

    public float FloorY 
    {
        get { return Position.y + floorOffset; }
    }

    public Vector2 FloorPosition 
    {
        get
        {
            Vector2 pos = Position;
            pos.y += floorOffset;
            return pos;
        }
    }
    #endregion

    #region General Booleans
    public bool Started { get; private set; }
    public bool Paused { get; private set; }
    #endregion

    #region Pooled Object Methods
    /// <summary>
    /// Before Start has run, Initialize is left to Start; once started, each reuse from the pool
    /// reinitializes here.
    /// </summary>
    public override void OnSpawn()
    {
        if(Started)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Stops animation and puts each child renderer's transform and sprite back to what the rig
    /// recorded, so the next spawn starts from the recorded pose.
    /// </summary>
    public override void OnDespawn()
    {
        Anim.enabled = false;
        Rig.Restore();
    }
    #endregion

    #region Initialize
    public virtual void Initialize()
    {
        IsDefeated = false;

        //Enable the animator
        Anim.enabled = true;

        Paused = false;

        RemoveTint();
    }
    #endregion

    #region Tfm Related Methods
    public void SetTfm(IUnityTransform tfm)
    {
        Tfm = tfm;
    }
    #endregion

    #region Hitting/Healing Related Methods

    public virtual void RestoreHP()
    {
    }

    #endregion

    #region Facing Side Methods
    public void VerifyFacingSide(int correctFacingSide)
    {
        if(correctFacingSide != FacingSide)
        {
            ChangeFacingSide(correctFacingSide);
        }
    }

    public virtual void VerifyFacingSideOnReceiveAttack(int correctFacingSide)
    {
        VerifyFacingSide(correctFacingSide);
    }

    /// <summary>
    /// Example: NaturalScale (2, 2) with startsLeft set gives NaturalFacingSide -1; asking for side
    /// 1 gives x = 2 * (1 * -1) = -2, mirroring the left-drawn art to face right. Z is forced to 1.
    /// </summary>
    public void ChangeFacingSide(int newFacingSide)
    { 
        FacingSide = newFacingSide;


        Vector3 scale = NaturalScale;
        scale.z = 1f;
        scale.x *= (newFacingSide * NaturalFacingSide);

        Tfm.localScale = scale;
    }
    #endregion

    #region Attacking and Getting Attacked

    public virtual bool CanReceiveAttack()
    {
        return !IsDefeated;
    }

    /// <summary>
    /// Does nothing when CanReceiveAttack is false. Knockback points the way the attacker faces,
    /// and the victim turns to face the attacker. A hit that takes HP to 0 or below doubles the
    /// knockback and defeats. Example: offender facing 1 with Force 5 gives impulse (5, 0) and the
    /// victim faces -1; if defeated it gets (10, 0).
    /// </summary>
    public virtual void ReceiveAttack(IActor offender, IComboChainElement comboChain)
    {
        if(!CanReceiveAttack())
        {
            return;
        }

        CurrentHP -= comboChain.DamageAmount;

        Vector2 impulse = Vector2.right * comboChain.Force * (float)offender.FacingSide;

        VerifyFacingSideOnReceiveAttack(offender.FacingSide * -1);

        CreateReceivedAttackVFX(offender, comboChain);

        if (CurrentHP <= 0f)
        {
            BeDefeated(impulse * 2f, comboChain.ForceDamp);
        }
        else
        {
            BeStaggered(impulse, comboChain.ForceDamp);
        }
    }

    public void CreateReceivedAttackVFX(IActor offender, IComboChainElement comboChain)
    {
        GameObject vfxObj = VFXsManager.Instance.vfxSpawner.Spawn();
        vfxObj.transform.position = Position;

        VFX vfx = vfxObj.GetComponent<VFX>();

        // Damage above 2 uses GolpeFuerte. Damage of exactly 2 or less uses GolpeDebil.
        VFX.Effect vfxEffect = comboChain.DamageAmount > 2f ? VFX.Effect.GolpeFuerte : VFX.Effect.GolpeDebil;

        vfx.Play(vfxEffect);
    }

    public virtual void BeDefeated(Vector2 impulse, float breakDamp)
    {
        IsDefeated = true;
    }
    public virtual void BeStaggered(Vector2 impulse, float breakDamp)
    {
    }
    #endregion

    #region Impulses
    bool applyingImpulse;
    Vector2 currentImpulse;

    float impulseBreakDamp;

    /// <summary>
    /// Starts a knockback that FixedUpdate drives through ApplyingImpulse until it decays; a new
    /// call replaces any impulse in progress.
    /// </summary>
    public void ApplyImpulse(Vector2 impulse, float breakDamp)
    {
        applyingImpulse = true;

        currentImpulse = impulse;
        impulseBreakDamp = breakDamp;
    }

    /// <summary>
    /// Runs from FixedUpdate, where Time.deltaTime equals the fixed step. Each step sets the
    /// velocity, then moves the impulse a fraction deltaTime * breakDamp toward zero. Example:
    /// impulse 10, damp 5, step 0.02 keeps 90% per step (10, 9, 8.1, ...), drops under 0.1 after 44
    /// steps and ends there.
    /// </summary>
    public void ApplyingImpulse()
    {
        Rbody.velocity = currentImpulse;

        currentImpulse = Vector2.Lerp(currentImpulse, Vector2.zero, Time.deltaTime * impulseBreakDamp);

        ClampPositionToLevel();

        if(currentImpulse.magnitude < 0.1f)
        {
            EndImpulse();
        }
    }

    public void EndImpulse()
    {
        applyingImpulse = false;

        Rbody.velocity = Vector2.zero;
    }

    /// <summary>
    /// Returns a body position whose floor point lies inside the level area: shift to the floor,
    /// clamp, shift back. Without a LevelInformation instance the input comes back unchanged.
    /// </summary>
    public Vector2 ClampPositionToLevel(Vector2 pos)
    {
        if (LevelInformation.Instance == null)
        {
            return pos;
        }

        pos.y += floorOffset;

        pos = LevelInformation.Instance.ClampInsideArea(pos);

        pos.y -= floorOffset;

        return pos;
    }

    /// <summary>
    /// Same clamp applied to the rigidbody's current floor position, writing the result straight to
    /// the rigidbody.
    /// </summary>
    public void ClampPositionToLevel()
    {
        if (LevelInformation.Instance == null) return;
        Vector2 pos = LevelInformation.Instance.ClampInsideArea(FloorPosition);

        pos.y -= floorOffset;

        Rbody.position = pos;
    }
    #endregion

    #region Color Related
    public void SetTint(UnityEngine.Color tint)
    {
        for (int i = 0; i < Rdrs.Count; i++)
        {
            Rdrs[i].color = tint;
        }
    }

    public void RemoveTint() 
    {
        SetTint(Color.white);
    }
    #endregion

    #region Pause/Resume Methods
    public virtual bool CanPause()
    {
        return true;
    }
    /// <summary>
    /// CanPause and CanResume let subclasses refuse. While paused, Update and FixedUpdate return
    /// early, so Z updates, state processing and impulses all freeze.
    /// </summary>
    public void Pause()
    {
        if(!CanPause())
        {
            return;
        }

        Paused = true;
        //Disable the animator
        Anim.enabled = false;
    }

    public virtual bool CanResume()
    {
        return true;
    }
    public void Resume()
    {
        if (!CanResume())
        {
            return;
        }

        Paused = false;
        //Enable the animator
        Anim.enabled = true;
    }
    #endregion

    #region Set Position
    /// <summary>
    /// Takes a floor point and places the transform so the feet land there. Example: floor y 3 with
    /// floorOffset -1 puts the transform at y 4.
    /// </summary>
    public virtual void SetPositionAtFloor(Vector2 position, int newFacingSide = 1)
    {
        position.y -= floorOffset;

        Tfm.position = position;

        VerifyFacingSide(newFacingSide);
    }
    #endregion 

    #region Animations
    /// <summary>
    /// Once defeated, all three animation calls below are ignored, so later requests cannot replace
    /// whatever animation was playing at defeat.
    /// </summary>
    public virtual bool CanChangeAnimation()
    {
        return !IsDefeated;
    }
    public void PlayAnimation(string anim)
    {
        if(!CanChangeAnimation())
        {
            return;
        }

        Anim.Play(anim);
    }
    public void PlayAnimation(string anim, int layer, float normalizedTime)
    {
        if(!CanChangeAnimation())
        {
            return;
        }

        Anim.Play(anim, layer, normalizedTime);
    }
    public void SetAnimTrigger(string trigger)
    {
        if(!CanChangeAnimation())
        {
            return;
        }

        Anim.SetTrigger(trigger);
    }
    #endregion

    #region UnityMessages
    /// <summary>
    /// Order matters: Tfm must exist before the Z updater and NaturalScale read it, and Rdrs must
    /// be filled before ActorRig records each renderer. Renderers on inactive children are
    /// included.
    /// </summary>
    protected virtual void Awake()
    {
        GO = new UnityGameObject(gameObject);
        SetTfm(new UnityTransform(transform));
        Anim = new UnityAnimator(GetComponent<Animator>());

        Rdrs = new List<IUnitySpriteRenderer>();
        SpriteRenderer[] rdrs = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < rdrs.Length; i++)
        {
            Rdrs.Add(new UnitySpriteRenderer(rdrs[i]));
        }

        Rbody = new UnityRigidbody2D(GetComponent<Rigidbody2D>());
        VulnerableZone = new UnityCollider2D(GetComponent<Collider2D>());

        ZPositionUpdater = new ActorZPositionUpdater(Tfm);
        Rig = new ActorRig(this);

        // Starts in the art's own direction, which matches the unflipped NaturalScale.
        FacingSide = NaturalFacingSide;

        NaturalScale = Tfm.localScale;
    }

    protected virtual void Start()
    {
        Started = true;

        Initialize();
    }

    protected virtual void Update()
    {
        if(Paused)
        {
            return;
        }

        ZPositionUpdater.UpdateZPosition();
    }

    protected virtual void FixedUpdate()
    {
        if(Paused)
        {
            return;
        }

        State.ProcessState();

        if(applyingImpulse)
        {
            ApplyingImpulse();
        }
    }
    #endregion
}
