/*
 * Pooled hitbox for one combo step. Setup places it, gives it either a box or a circle collider,
 * sets its physics layer by the attacker's side and makes it follow the attacker. While
 * overlapping, hero attacks damage enemies and then destructibles, and other attacks damage the
 * hero. Each hit or rejected collider is then excluded with Physics2D.IgnoreCollision so it stops
 * reporting. Enemies are hit once each and the hero once per use, unless a multi-hit interval is
 * set, in which case a coroutine periodically clears those records and re-enables collision with
 * them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngineWrapper;
using Sakura;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 0108

public class AttackTrigger : APooledObject, IAttackTrigger 
{
    #region GameObjects
    public IUnityGameObject GO { get; private set; }
    public IUnityTransform Tfm { get; private set; }
    public IUnityRigidbody2D Rbody { get; private set; }
    public IUnityAnimator Anim { get; private set; }
    public IUnityBoxCollider2D BoxCol { get; private set; }
    public IUnityCircleCollider2D CircleCol { get; private set; }
    #endregion

    public IActor actor { get; set; }
    public bool PlayerAttack { get { return actor is Hero; } }

    public bool AlreadyHitHero { get; private set; }
    public List<Collider2D> HitEnemies { get; private set; }

    public IComboChainElement ComboChain { get; set; }

    #region Multi-Hit Properties
    [Range(0f, 1f)]
    [Tooltip("If > 0 the attack trigger will damamge multiple times with the frequency indicated by this field")]
    public float multiHitTime;
    /// <summary>
    /// Copied from the inspector field once in Awake, along with the cached wait, so later edits to
    /// multiHitTime do not change the interval.
    /// </summary>
    public float MultiHitTime { get; private set; }
    private WaitForSeconds multiHitWait;
    #endregion

    public bool DamageDisabled { get; private set; }

    public IFollow Follow { get; private set; }

    private UnityEvent OnHit = new UnityEvent();


    #region UnityMessages
    protected virtual void Awake()
    {
        GO = new UnityGameObject(gameObject);
        Tfm = new UnityTransform(transform);
        Rbody = new UnityRigidbody2D(GetComponent<Rigidbody2D>());
        Anim = new UnityAnimator(GetComponent<Animator>());

        BoxCol = new UnityBoxCollider2D(GetComponent<BoxCollider2D>());
        CircleCol = new UnityCircleCollider2D(GetComponent<CircleCollider2D>());

        HitEnemies = new List<Collider2D>();

        MultiHitTime = multiHitTime;
        multiHitWait = new WaitForSeconds(MultiHitTime);

        // Added at runtime; BasicSetup aims and enables it, and despawn disables it.
        Follow = GO.AddComponent<Follow>();
        Follow.Damp = 50f;
    }


    /// <summary>
    /// Clears per-use hit records; the multi-hit loop starts only for a positive interval.
    /// </summary>
    public override void OnSpawn()
    {
        DamageDisabled = false;
        AlreadyHitHero = false;
        HitEnemies.Clear();

        if (MultiHitTime > 0f)
        {
            StartCoroutine(MultiHitCoroutine());
        }
    }

    /// <summary>
    /// Initialize adds a listener on every use, so removing them all here keeps callbacks from
    /// piling up across reuses; stopping coroutines ends the multi-hit loop.
    /// </summary>
    public override void OnDespawn()
    {
        OnHit.RemoveAllListeners();
        Follow.Enabled = false;

        StopAllCoroutines();
    }

    /// <summary>
    /// Every MultiHitTime seconds, re-enables collision with the tracked targets and forgets them,
    /// letting the same targets be hit again. Example: 0.25 allows one hit per enemy per quarter
    /// second.
    /// </summary>
    public IEnumerator MultiHitCoroutine()
    {
        while (true)
        {
            yield return multiHitWait;

            CleanupIgnoredColliders();

            HitEnemies.Clear();
            AlreadyHitHero = false;
        }
    }
    #endregion

    #region Initialize
    public void Initialize(UnityAction OnHitCallback = null)
    {
        if (OnHitCallback != null)
        {
            OnHit.AddListener(OnHitCallback);
        }
    }
    #endregion

    #region Setups
    public void BasicSetup(Vector2 position, IActor actor,
                                IComboChainElement comboChain)
    {
        Tfm.position = position;

        this.actor = actor;
        ComboChain = comboChain;

        GO.layer = actor is Hero ?
                        LayersInfo.Instance.HeroesLayer
                        :
                        LayersInfo.Instance.EnemiesLayer;

        Follow.FollowTarget(actor.Tfm);
        Follow.Enabled = true;
    }
    /// <summary>
    /// Both Setup overloads enable exactly one collider, which IgnoreCollider relies on to pick the
    /// active one.
    /// </summary>
    public void Setup(Vector2 position, IActor actor,
                            IComboChainElement comboChain, Vector2 size)
    {
        BasicSetup(position, actor, comboChain);

        BoxCol.size = size;
        BoxCol.enabled = true;
        CircleCol.enabled = false;
    }
    public void Setup(Vector2 position, IActor actor,
                            IComboChainElement comboChain, float radius)
    {
        BasicSetup(position, actor, comboChain);

        CircleCol.radius = radius;
        CircleCol.enabled = true;
        BoxCol.enabled = false;
    }
    #endregion

    #region Collider Stuff
    /// <summary>
    /// Runs each physics step while something overlaps. A collider that is not hit, such as one
    /// with none of the checked tags, is ignored too, so it is not tested again.
    /// </summary>
    public void OnTriggerStay2D(Collider2D other)
    {
        if (DamageDisabled)
        {
            return;
        }

        bool hit = false;

        if (PlayerAttack)
        {
            hit = DetectedHitToEnemy(other);

            if (!hit)
            {
                hit = DetectedHitToDestructableItem(other);
            }
        }
        else
        {
            hit = DetectedHitToHero(other);
        }

        if (!hit)
        {
            IgnoreCollider(other);
        }
    }

    public bool DetectedHitToEnemy(Collider2D other)
    {
        bool hit = CanHitEnemy(other);

        if (hit)
        {
            HitEnemy(other);
        }

        return hit;
    }
    public bool CanHitEnemy(Collider2D other)
    {
        return other.CompareTag("Enemy")
                &&
                !HitEnemies.Contains(other);
    }
    public void HitEnemy(Collider2D other)
    {
        Enemy enemy = other.GetComponent<Enemy>();
        enemy.ReceiveAttack(actor, ComboChain);
        IgnoreCollider(other);
        HitEnemies.Add(other);
        OnHit.Invoke();
    }

    public bool DetectedHitToDestructableItem(Collider2D other)
    {
        bool hit = CanHitDestructableItem(other);

        if (hit)
        {
            HitDestructableItem(other);
        }

        return hit;
    }
    /// <summary>
    /// Destructibles are not recorded in HitEnemies, so the multi-hit cleanup does not re-enable
    /// collision with them.
    /// </summary>
    public bool CanHitDestructableItem(Collider2D other)
    {
        return other.CompareTag("Destructible");
    }
    public void HitDestructableItem(Collider2D other)
    {
        Destructible item = other.GetComponent<Destructible>();
        item.ReceiveAttack(actor, ComboChain);
        IgnoreCollider(other);
        OnHit.Invoke();
    }

    public bool DetectedHitToHero(Collider2D other)
    {
        bool hit = CanHitHero(other);

        if(hit)
        {
            HitHero(other);
        }

        return hit;
    }
    public bool CanHitHero(Collider2D other)
    {
        return other.CompareTag("Hero")
                &&
                !AlreadyHitHero;
    }
    public void HitHero(Collider2D other)
    {
        Hero hero = other.GetComponent<Hero>();
        hero.ReceiveAttack(actor, ComboChain);
        IgnoreCollider(other);
        AlreadyHitHero = true;
        OnHit.Invoke();
    }

    public void IgnoreCollider(Collider2D other, bool ignore = true)
    {
        if (CircleCol.enabled)
        {
            Physics2D.IgnoreCollision((CircleCollider2D)CircleCol.Value(), other, ignore);
        }
        else
        {
            Physics2D.IgnoreCollision((BoxCollider2D)BoxCol.Value(), other, ignore);
        }
    }

    /// <summary>
    /// Undoes the ignores made for hits: each recorded enemy for hero attacks, otherwise the hero's
    /// vulnerable zone.
    /// </summary>
    public void CleanupIgnoredColliders()
    {
        if(PlayerAttack)
        {
            for (int i = 0; i < HitEnemies.Count; i++)
            {
                IgnoreCollider(HitEnemies[i], false);
            }
        }
        else
        {
            IgnoreCollider(Hero.Instance.VulnerableZone.Value(), false);
        }
    }
    #endregion

    #region Deactivate Method
    public void Deactivate()
    {
        Despawn();
    }
    #endregion

    #region Anim Methods
    public void SetAnimTrigger(string trigger)
    {
        Anim.SetTrigger(trigger);
    }
    #endregion

    #region Enable/Disable Damage
    /// <summary>
    /// Stops OnTriggerStay2D from processing until the next spawn resets the flag.
    /// </summary>
    public void DisableDamage()
    {
        DamageDisabled = true;
    }
    #endregion
}
