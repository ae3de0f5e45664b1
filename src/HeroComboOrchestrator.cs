/*
 * Hero side of combo handling. The constructor subscribes to the hero input's combo and
 * charged-attack events, and each accepted input sets the current combo node, switches the hero
 * state to attacking and plays the node's animation. Combo presses that arrive in a blocked state
 * clear the combo input instead. Hits reported by the attack trigger are forwarded to the current
 * weapon while one is in use.
 */
using UnityEngine;
using UnityEngine.Events;

public class HeroComboOrchestrator : ComboOrchestrator, IHeroComboOrchestrator
{
    public HeroComboOrchestrator(IHero hero, SakuraInt amountOfNormalAttacksDone)
    {
        this.actor = hero;
        this.Hero = hero;

        this.Hero.Input.ComboManager.RegisterOnComboChainIncreaseCallback(OnComboChainIncreaseInput);
        this.Hero.Input.ChargedAttackManager.RegisterOnHoldStartCallback(OnAttackChargedStartInput);
        this.Hero.Input.ChargedAttackManager.RegisterOnHoldEndCallback(OnAttackChargedLaunch);
    }

    public IHero Hero { get; private set; }

    public override Vector2 ActorPosition()
    {
        return Hero.Position;
    }
    public override int ActorFacingSide()
    {
        return Hero.FacingSide;
    }
    public override bool IsActorPlayer()
    {
        return true;
    }

    public override void OnHitCallback()
    {
        base.OnHitCallback();

        if(Hero.UsingWeapon)
        {
            Hero.CurrentWeapon.DamagedEnemyWithWeapon();
        }
    }

    #region Combo Chain Increase
    public void OnComboChainIncreaseInput()
    {
        if(CanComboChainIncrease())
        {
            ComboChainIncrease();
        }
        else
        {
            CleanupComboInput();
        }
    }
    public bool CanComboChainIncrease()
    {
        return Hero.HeroState.MyState != HeroState.State.AttackingCharged &&
               Hero.HeroState.MyState != HeroState.State.Dodging &&
               Hero.HeroState.MyState != HeroState.State.Dying &&
               Hero.HeroState.MyState != HeroState.State.PerformingUltra &&
               Hero.HeroState.MyState != HeroState.State.Staggering &&
               Hero.HeroState.MyState != HeroState.State.Painting &&
               !HUD.Instance.GamePaused;
    }

    /// <summary>
    /// Makes the chain increase, activating the attack node and playing the animation
    /// </summary>
    public void ComboChainIncrease()
    {
        // A weapon's own node replaces the combo manager's current values while a weapon is in
        // use.
        CurrentComboNode = Hero.UsingWeapon ? Hero.CurrentWeapon.ComboNode : Hero.Input.ComboManager.CurrentComboValues;

        // True for the chain's last node. Example: 3 chain values at index 2 give 2 + 1 >= 3, so
        // the full clip length is passed as the attack duration; earlier nodes pass 0.
        bool lastAttack = Hero.Input.ComboManager.ComboIndexOfCurrentChain + 1 >=
                      Hero.Input.ComboManager.CurrentComboSettings.comboChainValues.Count;

        float attackDuration = lastAttack ? CurrentComboNode.AnimationClip.length : 0f;

        Hero.HeroState.Attack(attackDuration);
       
        // Weapon attacks play on animator layer 1, bare-handed ones on layer 0.
        int layer = Hero.UsingWeapon ? 1 : 0;
        Hero.PlayAnimation(CurrentComboNode.AnimationClip.name, layer, 0f);
    }

    public void CleanupComboInput()
    {
        Hero.Input.ComboManager.Clean();
    }
    #endregion

    #region Attack Charged
    public void OnAttackChargedStartInput()
    {
        if(CanAttackChargedStart())
        {
            AttackChargedStart();
        }
    }
    /// <summary>
    /// Unlike the combo check, this accepts the AttackingCharged state and does not look at the HUD
    /// pause flag.
    /// </summary>
    public bool CanAttackChargedStart()
    {
        return Hero.HeroState.MyState != HeroState.State.Dodging &&
                Hero.HeroState.MyState != HeroState.State.Dying &&
                Hero.HeroState.MyState != HeroState.State.PerformingUltra &&
                Hero.HeroState.MyState != HeroState.State.Staggering &&
                Hero.HeroState.MyState != HeroState.State.Painting;
    }
    public void AttackChargedStart()
    {
        Hero.HeroState.AttackCharged();

        // The charged attack always uses the first node of the charged combo settings and plays on
        // layer 0.
        CurrentComboNode = Hero.Settings.ChargedComboSettings.comboChainValues[0];
        
        Hero.PlayAnimation(CurrentComboNode.AnimationClip.name, 0, 0f);
    }

    public void OnAttackChargedLaunch()
    {
    }
    #endregion
}
