/// <summary>
/// Declares the hero's combo orchestrator: combo-chain input, increase checks, input cleanup, and
/// the start and launch of a charged attack.
/// </summary>
public interface IHeroComboOrchestrator : IComboOrchestrator {

	IHero Hero{get;}

	void OnComboChainIncreaseInput();
	bool CanComboChainIncrease();
	void ComboChainIncrease();
	void CleanupComboInput();
	void AttackChargedStart();
	void OnAttackChargedLaunch();

}
