/*
 * Runs the hero's state machine. ProcessState dispatches on myState to a per-tick handler.
 * Transition methods set myState, play an animation and often schedule a named Invoke timer
 * (EndDodge, EndAttack) that a matching End method cancels. It shares Hero.Invulnerable with Hero:
 * dodge and ultra switch it on and their End methods switch it off. It also drives the combo
 * orchestrator, which InitializeInput creates and which must exist before any attack method runs.
 */
using UnityEngine;
using Sakura;

public class HeroState : ActorState, IHeroState
{
    /// <summary>
    /// None is the value until the first Wait. ProcessState has no case for it, so nothing runs.
    /// </summary>
    public enum State
    {
        None,
        Waiting,
        Moving,
        Dodging,
        Attacking,
        AttackingCharged,
        PerformingUltra,
        Staggering,
        Dying,
        Painting,
    }

    /// <summary>
    /// Handed to the combo orchestrator when InitializeInput creates it.
    /// </summary>
    public SakuraInt amountOfNormalAttacksDone;

    [Header("Painting")] public AnimationClip painting;

    [ReadOnly] public State myState;
    /// <summary>
    /// Unlike CanDodge, this allows Painting, so calling AttemptToPaint again restarts the painting
    /// animation.
    /// </summary>
    public bool CanPaint { get
        {
            return MyState != State.AttackingCharged
                   && MyState != State.PerformingUltra
                   && MyState != State.Dodging
                   && MyState != State.Dying
                   && myState != State.Staggering;
        }
    }

    public IHero Hero { get; set; }
    public State MyState { get { return myState; } }

    public IHeroComboOrchestrator ComboOrchestrator { get; set; }
    /// <summary>
    /// Valid only once InitializeInput has created the orchestrator and a combo node is current.
    /// </summary>
    public override float ComboForceDamp => ComboOrchestrator.CurrentComboNode.ForceDamp;

    [Header("Dodge")]
    public float dodgeVel = 6f;
    public float dodgeBreakDamp = 8f;
    public float dodgeMaxDuration = .85f;
    public float DodgeVel { get { return dodgeVel; } }
    public float DodgeBreakDamp { get { return dodgeBreakDamp; } }

	public AnimationClip Painting => painting;
    public int DieAnimCycleCounter { get; private set; }
    public bool ToEndDie { get; private set; }

    /// <summary>
    /// Sets both the base actor and Hero. SollavikState overrides this to wire its own fields.
    /// </summary>
    public virtual void Initialize(IHero hero)
    {
        actor = hero;
        Hero = hero;
    }

    public void InitializeInput()
    {
        Hero.Input.DodgeManager.RegisterOnDoubleTapCallback(OnDodgeInput);

        // An orchestrator assigned beforehand is kept; one is built only when none exists.
        if (ComboOrchestrator == null)
        {
            ComboOrchestrator = new HeroComboOrchestrator(Hero,amountOfNormalAttacksDone);
        }
    }

    public override void ProcessState()
    {
        switch (myState)
        {
            case State.Waiting: Waiting(); break;
            case State.Moving: Moving(); break;
            case State.Dodging: Dodging(); break;
            case State.Attacking: Attacking(); break;
            case State.AttackingCharged: AttackingCharged(); break;
			case State.PerformingUltra: PerformingUltra(); break;
            case State.Staggering: Staggering(); break;
            case State.Dying: Dying(); break;
            case State.Painting: Paint() ; break;
        }
    }
    #region waiting

    /// <summary>
    /// Passing null changes state without touching the animation. EndAttack relies on this to let
    /// the attack clip finish.
    /// </summary>
    public void Wait(string playAnimation = "Idle")
    {
        myState = State.Waiting;

        if (playAnimation != null)
        {
            Hero.PlayAnimation(playAnimation);
        }
    }

    public override void Waiting()
    {
        if (Hero.Input.MovementManager.Moving)
        {
            Move();
        }
    }

    #endregion

    #region moving

    public override void Move()
    {
        myState = State.Moving;
        Hero.PlayAnimation("Move");
    }

    public override void Moving()
    {
        if (Hero.Input.MovementManager.Stopped)
        {
            Wait();
            return;
        }

        Vector2 position = Hero.Rbody.position;
        Vector3 movement = Hero.Input.MovementManager.DeltaPosition.normalized * Hero.Settings.MovementSpeed * Time.deltaTime;

        Hero.Input.DodgeManager.Clean();
        Hero.VerifyFacingSide((int)Mathf.Sign(movement.x));
        position += (Vector2)movement;
        // Clamped before MovePosition, so the body is never driven outside the level.
        position = Hero.ClampPositionToLevel(position);
        Hero.Rbody.MovePosition(position);

		if(Tutorial.Instance != null)
		{
			Tutorial.Instance.HeroMoved();
		}

    }

    #endregion
    
    #region Paint
    public void AttemptToPaint()
    {
        if (!CanPaint)
        { 
            return;
        }
        myState = State.Painting;
        Hero.PlayAnimation("Idle");
        Hero.PlayAnimation(painting.name);
    }

    /// <summary>
    /// Runs every tick while painting. It keeps attack timers and combo input cleared and keeps
    /// invulnerability off.
    /// </summary>
    public void Paint()
    {
        InterruptAttack();
        Hero.Invulnerable = false;
    }

    #endregion

    #region Dodge

    public void OnDodgeInput(Vector2 direction)
    {
        if (CanDodge())
        {
            Dodge(direction);
        }
    }

    /// <summary>
    /// Moving, waiting and normal attacks can all be cut short by a dodge.
    /// </summary>
    public bool CanDodge()
    {
        return MyState != State.AttackingCharged
               && MyState != State.PerformingUltra
               && MyState != State.Dodging
               && MyState != State.Dying
               && myState != State.Staggering
               && myState != State.Painting;
    }

    public void Dodge(Vector2 direction)
    {
        myState = State.Dodging;
        InterruptAttack();
        // Invulnerability lasts until EndDodge. EndInvulnerabilityFlashing leaves it on while the
        // state is Dodging.
        Hero.Invulnerable = true;
        Hero.PlayAnimation("Dodge");
        Vector2 vel = direction * dodgeVel;
        Hero.ApplyImpulse(vel, dodgeBreakDamp);
        Hero.VerifyFacingSide((int)Mathf.Sign(vel.x));
        Hero.Dodge();
        // The string must match the method name exactly.
        Invoke("EndDodge", dodgeMaxDuration);

		if(Tutorial.Instance != null)
		{
			Tutorial.Instance.HeroDodged();
		}
    }
    public void Dodging() { }

    public void EndDodgeInvulnerability()
    {
        Hero.Invulnerable = false;
    }

    public void EndDodge()
    {
        // Cancelling first lets EndDodge be called early without the timer running it a second
        // time.
        CancelInvoke("EndDodge");
        EndDodgeInvulnerability();
        Wait();
    }

    public void InterruptDodge()
    {
        // Removes the timer only; Hero.Invulnerable is left as it is.
        CancelInvoke("EndDodge");
    }

    #endregion

    #region Attacks

    /// <summary>
    /// A duration of 0 or less schedules nothing, so the attack ends only when EndAttack or
    /// InterruptAttack is called. Each call replaces any earlier timer.
    /// </summary>
    public void Attack(float duration = 0)
    {
        myState = State.Attacking;
        CancelInvoke("EndAttack");

        if (duration > 0)
        {
            Invoke("EndAttack", duration);
        }
    }

    public override void Attacking()
    {
        // Only a hero with a weapon can break out of an attack by moving.
        if (Hero.UsingWeapon && Hero.Input.MovementManager.Moving)
        {
            Move();
        }
    }

    public override void AttackTriggerBegin()
    {
        // The trigger is created first, so the force and the attack event use the new node.
        ComboOrchestrator.CreateComboNodeTrigger();
        ApplyComboForce();
        Hero.HeroAttacked(ComboOrchestrator.CurrentComboNode);

		if(Tutorial.Instance != null)
		{
			Tutorial.Instance.HeroAttacked();
		}

    }

    public override void ApplyComboForce()
    {
        base.ApplyComboForce();
        // With FacingSide -1 and a node Force of 3, the impulse is (-3, 0), damped by the node's
        // ForceDamp.
        var dir = Hero.FacingSide * Vector2.right;
        var impulse = dir * ComboOrchestrator.CurrentComboNode.Force;
        Hero.ApplyImpulse(impulse, ComboForceDamp);
    }

    public override void AttackTriggerEnd()
    {
        ComboOrchestrator.RemoveComboNodeTrigger();
        AttackNextComboNodeAvailable();
    }

    /// <summary>
    /// Unlike AttackTriggerEnd, this does not open the next combo link.
    /// </summary>
    public void LastAttackTriggerEnd()
    {
        ComboOrchestrator.RemoveComboNodeTrigger();
    }

    public void AttackNextComboNodeAvailable()
    {
        Hero.Input.ComboManager.NextChainBecomeAvailable();
    }

    public virtual void AttackCharged()
    {
        myState = State.AttackingCharged;
        InterruptAttack();

		if(Tutorial.Instance != null)
		{
			Tutorial.Instance.HeroAttackedCharged();
		}

    }

    public void AttackingCharged() { }

    public void AttackChargedLaunch() { }

    public void EndAttack()
    {
        // Returns to Waiting but keeps the current animation, then reopens combo input.
        Wait(null);
        AttackNextComboNodeAvailable();
        ComboOrchestrator.CleanupComboInput();
    }

    /// <summary>
    /// Dodge, charged attack, ultra, stagger and death call this, and painting calls it every tick.
    /// </summary>
    public override void InterruptAttack()
    {
        CancelInvoke("EndAttack");
        ComboOrchestrator.RemoveComboNodeTrigger();
        ComboOrchestrator.CleanupComboInput();

    }

    #endregion
	#region Ultra

	public void PerformUltra()
    {
        // The state is set first, so CanDodge and CanPaint refuse while the effects start.
        // Invulnerability then holds until EndUltra.
        myState = State.PerformingUltra;
        InterruptAttack();
        InterruptDodge();

        Hero.PlayAnimation("Ultra");
        Hero.PerformUltra();
        Hero.Invulnerable = true;

        ServiceLocator.HUD.Ultra.Show();
        Hero.UltraPercent = 0;
        ServiceLocator.HUD.UpdateUltra();
        
        var vfxUltraCharge = ServiceLocator.VfXsManager.VfxUltraChargeSpawner.Spawn();
        vfxUltraCharge.transform.position = Hero.Position;
        vfxUltraCharge.GetComponent<IVFX>().PlayParticles();

        // A second, generic spawner plays the UltraCharge effect as well.
        var vfxUltraChargeGround = ServiceLocator.VfXsManager.VfxSpawner.Spawn();
        var unityGameObject = new UnityEngineWrapper.UnityGameObject(vfxUltraChargeGround);
        unityGameObject.transform.position = Hero.Position;
        unityGameObject.GetComponent<IVFX>()
                        .Play(VFX.Effect.UltraCharge, VFX.OrdingInLayer.Default);
    }

    public void PerformingUltra() { }

    /// <summary>
    /// Base HeroState schedules no EndUltra; SollavikState invokes it by name.
    /// </summary>
    public void EndUltra()
    {
        CancelInvoke("EndUltra");
        Wait();
        Hero.Invulnerable = false;
        HUD.Instance.Ultra.Hide();
    }

    /// <summary>
    /// Empty hook; SollavikState despawns its beam here.
    /// </summary>
    public virtual void CleanUltra()
    {
    }

    #endregion

    #region Staggering

    public override void Stagger(Vector2 impulse, float breakDamp)
    {
        myState = State.Staggering;
        Hero.PlayAnimation("Stagger", 0, 0);
        Hero.ApplyImpulse(impulse, breakDamp);
        InterruptAttack();
        // Stops a pending EndDodge from clearing the invulnerability that Hero.BeStaggered has
        // just set.
        InterruptDodge();
    }

    public override void Staggering() { }

    public override void EndStagger() 
    {
        // Restores control only; invulnerability ends separately when the stagger flashing
        // finishes.
        Wait();
    }

    #endregion

    #region Die

    public override void Die(Vector2 impulse, float breakDamp)
    {
        Hero.PlayAnimation("Die");
        Hero.UltraPercent = 0;
        HUD.Instance.HideUltraButton();
        HUD.Instance.UpdateUltra();
        myState = State.Dying;
        Hero.ApplyImpulse(impulse, breakDamp);
        InterruptAttack();
        InterruptDodge();
        DieAnimCycleCounter = 0;
        // Arms a single EndDie for the first completed die cycle.
        ToEndDie = true;
    }

    public override void Dying() { }

    public void DieAnimCycle()
    {
        // The first cycle brings the counter to 1 and calls EndDie, which clears ToEndDie, so a
        // second cycle does nothing.
        DieAnimCycleCounter++;

        if (DieAnimCycleCounter >= 1 && ToEndDie)
        {
            EndDie();
        }
    }

    public override void EndDie()
    {
        ToEndDie = false;
        HUD.Instance.Hide();

        // An endless level reports to the level manager; any other level shows the game-over menu.
        if (LevelLoaderManager.Instance.levelLoaded.isEndless)
        {
            LevelManager.Instance.EndlessLevelEnded();
        }
        else
        {
            MenuGameOver.Instance.Show();
        }
    }
    #endregion
}
