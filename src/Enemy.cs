/*
 * Turns hits on an enemy into HP bookkeeping, score, bonus, ultra-meter fill and events. Awake
 * pairs the component with its EnemyState and a death flasher. Start builds an EnemyAudio that
 * listens to the events, and Initialize restores HP and starts the spawn sequence. ReceiveAttack,
 * BeStaggered and BeDefeated let the base class and the state react first, then award points
 * through the level manager and raise the events that drive audio. Every score and bonus amount
 * scales with either the full hp or the remaining CurrentHP.
 */
using System;
using SollaVik.Audio;
using UnityEngine;
using UnityEngineWrapper;

public class Enemy : Actor, IEnemy, IEquatable<Enemy>
{
    #region Fields/Properties

    public EnemyAudioSO enemyAudios;

    #region Combos-Hits-Parrys

    public const int HITS_TO_FILL_ULTRA = 45;
    /// <summary>
    /// About 1/45, so 45 plain hits add up to roughly 1.0 of fill, matching HITS_TO_FILL_ULTRA; the
    /// multipliers below scale this one value.
    /// </summary>
    public const float FILL_ULTRA_HIT_ADD = 0.022222223f;
    public const float FILL_ULTRA_WEAPON_HIT_MULTIPLIER = 1.15f; //Multiplier from ultra from any enemy hit..
    public const float FILL_ULTRA_CHARGED_HIT_MULTIPLIER = 1.2f;
    public const float FILL_ULTRA_DEFEAT_MULTIPLIER = 1.25f;

    public const int ENEMY_DEFEAT_SCORE_MULTIPLIER = 128;
    public const int ENEMY_DEFEAT_BONUS_MULTIPLIER = 99;

    public const int ENEMY_DEFEAT_ULTRA_BONUS_MULTIPLIER = 32;
    public const int ENEMY_DEFEAT_CHARGED_BONUS_MULTIPLIER = 24;
    public const int ENEMY_DEFEAT_WEAPON_BONUS_MULTIPLIER = 24;

    public const int ENEMY_STAGGER_SCORE_MULTIPLIER = 8;

    public const int ENEMY_STAGGER_CHARGED_BONUS_MULTIPLIER = 16;
    public const int ENEMY_STAGGER_WEAPON_BONUS_MULTIPLIER = 16;

    #endregion


    public IEnemyState EnemyState { get; set; }
    /// <summary>
    /// Full HP: RestoreHP copies it into CurrentHP, and defeat rewards multiply it, so 3 here gives
    /// 3 * 128 = 384 score on defeat.
    /// </summary>
    public float hp = 3;

    /// <summary>
    /// Each event starts with an empty delegate, so raising it with no subscriber does nothing
    /// instead of throwing.
    /// </summary>
    public event Action OnStagger = delegate { };
    public event Action OnEnemyDefeated = delegate { };
    public event Action OnEnemySpawned = delegate { };
    public event Action OnChingazoReceived = delegate { };
    public event Action<IComboChainElement> OnEnemyAttacked = delegate { };
    public override float CurrentHpPercent => CurrentHP / hp;
    public SpawnedEnemyBatchInfo SpawnerBatch { get; set; }

    //IEnemy
    public IEnemyAudioSO EnemyAudios { get; set; }
    public ISpriteFlasher DieFlasher { get; private set; }
    public IEnemyAudio EnemyAudio { get; set; }

    #endregion

    #region Functions

    //Monobehaviour
    protected override void Awake()
    {
        base.Awake();

        // The state must be set before Initialize, which hands it this enemy and builds its combo
        // orchestrator.
        SetEnemyState(GetComponent<EnemyState>());
        EnemyState.Initialize(this);

        //Audio
        EnemyAudios = enemyAudios;

        DieFlasher = new SpriteFlasher(Rdrs.ToArray(), DIE_FLASH_INTERVAL, DIE_FLASHES);
    }

    const float DIE_FLASH_INTERVAL = .04f;
    const int DIE_FLASHES = 14;

    /// <summary>
    /// EnemyAudio's constructor subscribes to this enemy's events, so events raised before Start
    /// play no sound.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        //Audio
        EnemyAudio = new EnemyAudio(this, ServiceLocator.AudioPlayer, enemyAudios);
    }

    //Public
    public void SetEnemyState(IEnemyState state)
    {
        EnemyState = state;
        State = state;
    }

    //IActor
    public override void Initialize()
    {
        base.Initialize();
        RestoreHP();
        // Appear switches to Appearing and plays the Spawn animation; the spawned event that
        // follows makes EnemyAudio play the appear clip.
        EnemyState.Appear();

        OnEnemySpawned();
    }

    //IHittable
    public override void RestoreHP()
    {
        CurrentHP = hp;
    }

    public override void VerifyFacingSideOnReceiveAttack(int correctFacingSide)
    {
        // Tank enemies keep their facing when hit; only non-tanks run the base facing check.
        if(!EnemyState.IsTank) base.VerifyFacingSideOnReceiveAttack(correctFacingSide);
    }

    public override void ReceiveAttack(IActor offender, IComboChainElement comboChain)
    {
        if (!CanReceiveAttack())
        {
            return;
        }

        // Runs before the rewards, so the killed test in AwardDamageBonus sees CurrentHP as the
        // base call left it.
        base.ReceiveAttack(offender, comboChain);

        HUD.Instance.IncreaseCombos(this);
        AwardDamageBonus(offender);
    }

    /// <summary>
    /// Bonuses add up across branches, but each branch overwrites the ultra fill, so the last match
    /// wins: ultra (0) over killed (x1.25) over charged (x1.2) over weapon (x1.15). With hp 3, a
    /// charged weapon hit that doesn't kill adds 48 + 48 bonus and fills 0.0222 * 1.2. The same hit
    /// that kills adds 72 + 72 and fills 0.0222 * 1.25. The uint casts drop fractions.
    /// </summary>
    public void AwardDamageBonus(IActor offender)
    {
        var hero = offender as Hero;
        var isCharged = hero.HeroState.MyState == HeroState.State.AttackingCharged;
        var isUltra = hero.HeroState.MyState == HeroState.State.PerformingUltra;
        var killed = CurrentHP <= 0;

        var UltraFillAmount = FILL_ULTRA_HIT_ADD;

        if (hero.UsingWeapon)
        {
            var bonusMultiplier = killed
                ? ENEMY_DEFEAT_WEAPON_BONUS_MULTIPLIER
                : ENEMY_STAGGER_WEAPON_BONUS_MULTIPLIER;
            var basebonus = (uint) (hp * bonusMultiplier);
            LevelManager.Instance.AddBonus(basebonus);
            UltraFillAmount = FILL_ULTRA_HIT_ADD * FILL_ULTRA_WEAPON_HIT_MULTIPLIER;
        }

        if (isCharged)
        {
            var bonusMultiplier = killed
                ? ENEMY_DEFEAT_CHARGED_BONUS_MULTIPLIER
                : ENEMY_STAGGER_CHARGED_BONUS_MULTIPLIER;
            var basebonus = (uint) (hp * bonusMultiplier);
            LevelManager.Instance.AddBonus(basebonus);
            UltraFillAmount = FILL_ULTRA_HIT_ADD * FILL_ULTRA_CHARGED_HIT_MULTIPLIER;
        }

        if (isUltra && killed)
        {
            var finalBonus = (uint) (hp * ENEMY_DEFEAT_ULTRA_BONUS_MULTIPLIER);
            LevelManager.Instance.AddBonus(finalBonus);
        }

        if (isUltra)
        {
            UltraFillAmount = 0f;
        }
        else if (killed)
        {
            UltraFillAmount = FILL_ULTRA_HIT_ADD * FILL_ULTRA_DEFEAT_MULTIPLIER;
        }


        hero.FillUltra(UltraFillAmount);
    }

    public override void BeDefeated(Vector2 impulse, float breakDamp)
    {
        // Die sets the state to Dying before the base runs; CanChangeAnimation reads that state to
        // refuse further animation changes.
        EnemyState.Die(impulse, breakDamp);
        base.BeDefeated(impulse, breakDamp);

        AwardDefeatedPoints();
        OnEnemyDefeated();
        OnChingazoReceived();
    }

    public void AwardDefeatedPoints()
    {
        // Uses full hp, not CurrentHP: with hp 3 and ComboLevel 5 this adds 384 score and 297 + 15
        // = 312 bonus.
        var finalBonus = (uint) (hp * ENEMY_DEFEAT_SCORE_MULTIPLIER);
        ServiceLocator.LevelManager.AddScore(finalBonus);

        var basebonus = (uint) (hp * ENEMY_DEFEAT_BONUS_MULTIPLIER);
        var comboBonus = (uint) (hp * ServiceLocator.HUD.ComboLevel);
        var comboAwardedBonus = basebonus + comboBonus;
        ServiceLocator.LevelManager.AddBonus(comboAwardedBonus);
    }

    public override void BeStaggered(Vector2 impulse, float breakDamp)
    {
        base.BeStaggered(impulse, breakDamp);
        EnemyState.Stagger(impulse, breakDamp);

        AwardStaggeredPoints();

        OnStagger();
        OnChingazoReceived();
    }

    public void AwardStaggeredPoints()
    {
        // Scales with the HP left after the hit, so a stagger at CurrentHP 2 adds 16 score.
        var finalBonus = (uint) (CurrentHP * ENEMY_STAGGER_SCORE_MULTIPLIER);
        ServiceLocator.LevelManager.AddScore(finalBonus);
    }

    public bool Equals(Enemy other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;
        // Compares full hp, state and spawner batch on top of the base comparison, not CurrentHP.
        return base.Equals(other) && hp.Equals(other.hp) && Equals(State, other.State) &&
               Equals(SpawnerBatch, other.SpawnerBatch);
    }

    public void EnemyAttacked(IComboChainElement combo)
    {
        // Raised from EnemyState.AttackTriggerBegin with the current combo node, whose clips
        // EnemyAudio plays.
        OnEnemyAttacked(combo);
    }

    #endregion

    public override bool CanChangeAnimation()
    {
        var correctState = base.CanChangeAnimation();
        // global:: is needed because the EnemyState property hides the EnemyState type name inside
        // this class.
        var deadEnemy = EnemyState.MyState == global::EnemyState.State.Dying;
        return correctState && !deadEnemy;
    }

    public UnityGameObject GetGameObject()
    {
        return new UnityGameObject(gameObject);
    }
}
