/*
 * Declares the hero's state machine, which Initialize binds to a hero and which reports its
 * HeroState.State. Actions come as start, ongoing and end methods, such as Dodge, Dodging and
 * EndDodge, or PerformUltra, PerformingUltra and EndUltra. CanDodge gates dodge input.
 */
using UnityEngine;

public interface IHeroState : IActorState {

	IHero Hero{get;}
	HeroState.State MyState{get;}
	IHeroComboOrchestrator ComboOrchestrator{get;}
	float DodgeVel{get;}
	float DodgeBreakDamp{get;}
	int DieAnimCycleCounter{get;}
	bool ToEndDie{get;}

	void Initialize(IHero hero);
	void InitializeInput();
	void Wait(string playAnimation = "Idle");
	void OnDodgeInput(Vector2 direction);
	bool CanDodge();
	void Dodge(Vector2 direction);
	void EndDodgeInvulnerability();
	void EndDodge();
	void InterruptDodge();
	void Dodging();
	void Attack(float duration = 0f);
	void AttackNextComboNodeAvailable();
	void AttackCharged();
	void AttackingCharged();
	void EndAttack();
	void PerformUltra();
	void PerformingUltra();
	void EndUltra();
	void CleanUltra();
	AnimationClip Painting{get;}
	void AttemptToPaint();
	void DieAnimCycle();

}
