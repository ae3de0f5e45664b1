/*
 * Runs an enemy's behaviour as a state machine: ProcessState dispatches to the handler for
 * myState, and the End methods move it on. A spawn goes Appearing, then Moving toward a point near
 * the hero until within the first combo's attack distance. It then goes Attacking through the
 * combo orchestrator, then Waiting, then back to Moving. Stagger and Die break into that cycle:
 * staggering returns to Waiting, and dying ends in a flash and a despawn. Initialize must run
 * before any attack, since every combo step and ComboForceDamp go through the orchestrator it
 * creates.
 */
using System;
using Sakura;
using UnityEngine;

public class EnemyState : ActorState, IEnemyState
{
    #region Fields/Properties

    public IEnemy enemy { get; private set; }
    public EnemyComboSettingsSO[] myCombos;
    /// <summary>
    /// Filled from myCombos in Awake; this class reads only combos[0], for the attack distance and
    /// the combo started, so it must not be empty.
    /// </summary>
    public IEnemyComboSettingsSO[] combos;
    [Tooltip("Tank enemies can't be interrupted when attacked")]
    public bool isTank;

    public State MyState => myState;

    [Header("Pre-Defined Values")] public float moveSpeed = 2f;
    [Tooltip("Amount of time the enemy waits after ending its stagger phase")]
    public float staggerWaitTime = .5f;

    [Header("Pre-Defined Values: Random Settings")]
    [Tooltip("Random offset of the hero to which the enemies will attempt to move to. (X Axis)")]
    [RangedFloatAttribute(-2f, 2f)]
    public RangedFloat heroPositionOffsetX = new RangedFloat(-.25f, .25f);

    [Tooltip("Random offset of the hero to which the enemies will attempt to move to. (Y Axis)")]
    [RangedFloatAttribute(-2f, 2f)]
    public RangedFloat heroPositionOffsetY = new RangedFloat(-.25f, .25f);

    [Tooltip(
        "Random time that an enemy waits for before attempting to attack the Hero.\n\nExtra random time for the Idle state.")]
    [RangedFloatAttribute(0f, 5f)]
    public RangedFloat beforeMovingWaitTime = new RangedFloat(0, 1.7f);

    [Header("Runtime Definable")] [ReadOnly] public State myState;

    private float waitStartTime;
    private float waitDuration;
    private Vector2 targetOffset;

    public IEnemyComboOrchestrator ComboOrchestrator { get; private set; }

    public override float ComboForceDamp => ComboOrchestrator.CurrentComboNode.ForceDamp;

    public bool IsTank { get; private set; }

    public enum State
    {
        None,
        Appearing,
        Waiting,
        Moving,
        Attacking,
        Staggering,
        Dying,
    }

    #endregion

    #region Functions

    //IEnemy
    public void Initialize(IEnemy enemy)
    {
        // The typed enemy and the base actor point at the same object.
        this.enemy = enemy;
        actor = enemy;
        SetComboOrchestrator(new EnemyComboOrchestrator(enemy, this));
    }

    public void SetComboOrchestrator(IEnemyComboOrchestrator co)
    {
        ComboOrchestrator = co;
    }

    //ActorState
    public override void ProcessState()
    {
        switch (myState)
        {
            case State.Appearing:
                Appearing();
                break;

            case State.Waiting:
                Waiting();
                break;

            case State.Moving:
                Moving();
                break;

            case State.Attacking:
                Attacking();
                break;

            case State.Staggering:
                Staggering();
                break;

            case State.Dying:
                Dying();
                break;
        }
    }

    //Appearing
    public void Appear()
    {
        myState = State.Appearing;
        enemy.PlayAnimation("Spawn");
    }

    public void Appearing()
    {
        //Nothing yet
    }

    public void EndAppear()
    {
        Move();
    }

    //Waiting
    public void Wait(float waitDuration)
    {
        waitStartTime = Time.time;
        // The before-moving wait is added on top, so EndStagger's 0.5 plus a value of 1.2 from
        // that field waits 1.7 seconds.
        this.waitDuration = waitDuration + beforeMovingWaitTime;
        myState = State.Waiting;
        enemy.PlayAnimation("Idle");
    }

    public override void Waiting()
    {
        if (Time.time - waitStartTime >= waitDuration)
        {
            EndWait();
        }
    }

    public void EndWait()
    {
        Move();
    }

    //Moving
    public override void Move()
    {
        myState = State.Moving;
        enemy.PlayAnimation("Move");

        // Picked once per Move and held, so the enemy heads for the same point relative to the
        // hero until the next Move.
        targetOffset = new Vector2(heroPositionOffsetX, heroPositionOffsetY);
    }

    public override void Moving()
    {
        Vector2 enemyPosition = enemy.Position;
        Vector2 targetPosition = Hero.Instance.Position + targetOffset;
        Vector2 direction = (targetPosition - enemyPosition).normalized;
        // Unity's Mathf.Sign returns 1 for 0, so a zero direction faces right.
        enemy.VerifyFacingSide((int) Mathf.Sign(direction.x));

        // With the default moveSpeed 2 and a 0.02 fixed step, each call moves 0.04 units before
        // clamping to the level.
        Vector2 displacement = direction * moveSpeed * Time.fixedDeltaTime;
        var newPosition = enemyPosition + displacement;
        newPosition = enemy.ClampPositionToLevel(newPosition);

        enemy.Rbody.MovePosition(newPosition);

        // Measured from the position before this step's move.
        var distance = Vector2.Distance(targetPosition, enemyPosition);

        if (distance < combos[0].MinimumAttackDistance) Attack();
    }

    //Attacking
    public override void Attack()
    {
        myState = State.Attacking;
        AttackChooseCombo();
    }

    public void AttackChooseCombo()
    {
        ComboOrchestrator.StartCombo(combos[0]);
    }

    public override void Attacking()

    {
        //data in CurrentCombo
        ComboOrchestrator.Process();
    }

    public override void AttackTriggerBegin()
    {
        // Creates the node's trigger, pushes the enemy with the node's force and raises the
        // attacked event that plays the node's voice and swing clips.
        ComboOrchestrator.CreateComboNodeTrigger();
        ApplyComboForce();
        enemy.EnemyAttacked(ComboOrchestrator.CurrentComboNode);
    }

    public override void ApplyComboForce()
    {
        base.ApplyComboForce();
        // Facing -1 with node force 3 gives impulse (-3, 0), damped by the node's ForceDamp.
        Vector2 direction = enemy.FacingSide * Vector2.right;
        Vector2 impulse = direction * ComboOrchestrator.CurrentComboNode.Force;
        enemy.ApplyImpulse(impulse, ComboForceDamp);
    }

    public override void AttackTriggerEnd()
    {
        ComboOrchestrator.RemoveComboNodeTrigger();
    }

    public void EndAttack(float waitAfter)
    {
        Wait(waitAfter);
    }

    public override void InterruptAttack()
    {
        ComboOrchestrator.RemoveComboNodeTrigger();
    }

    //Staggering
    public override void Stagger(Vector2 impulse, float breakDamp)
    {
        // Tanks keep their state and running attack, take 75% of the push ((4, 0) becomes (3, 0))
        // and play the stagger on layer 1. Others switch to Staggering, drop the attack trigger
        // and play it on layer 0.
        if (IsTank)
        {
            impulse *= .75f;
        }
        else
        {
            myState = State.Staggering;
            InterruptAttack();
        }

        enemy.ApplyImpulse(impulse, breakDamp);
        var staggerAnimLayer = IsTank ? 1 : 0;
        enemy.PlayAnimation("Stagger", staggerAnimLayer, 0f);
    }


    public override void Staggering()
    {
        //Nothing yet
    }

    public override void EndStagger()
    {
        Wait(staggerWaitTime);
    }

    //Dying
    public override void Die(Vector2 impulse, float breakDamp)
    {
        enemy.PlayAnimation("Die");
        myState = State.Dying;
        enemy.ApplyImpulse(impulse, breakDamp);
        InterruptAttack();
        // Stops Invoke calls pending on this component so none fire after death.
        CancelInvoke();
    }

    public override void Dying()
    {
        //Nothing yet
    }

    public override void EndDie()
    {
        // Hands Despawn to the flasher as its callback.
        enemy.DieFlasher.StartFlashing(enemy as Enemy, Despawn);
    }

    public void Despawn()
    {
        // The level manager is told before the object leaves; pooled enemies return to their pool,
        // others are destroyed.
        ServiceLocator.LevelManager.EnemyWasDefeated(enemy.SpawnerBatch, enemy as Enemy, false);
        if (enemy.Pool != null)
            enemy.Pool.Despawn(enemy.GO.gameObject);
        else
            Destroy(enemy.GO.gameObject);
    }

    private void Awake()
    {
        // Copied once, so reassigning isTank or myCombos after Awake leaves IsTank and combos
        // unchanged.
        combos = myCombos;
        IsTank = isTank;
    }

    #endregion
}
