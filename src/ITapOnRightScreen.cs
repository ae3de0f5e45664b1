/*
 * Declares right-screen tap combo input: the current chain and the index within it, normal and
 * weapon combo settings and the active one, and timers for the current action and the chain break.
 * It also tracks the last tap position and the highest finger count, and registers callbacks for
 * chain increase and combo end.
 */
using UnityEngine;
using UnityEngine.Events;

public interface ITapOnRightScreen {
	
	int ComboIndexOfCurrentChain { get; }
	ComboSettingsSO ComboSettings { get; set; }
	ComboSettingsSO ComboWeaponSettings { get; set; }
	float CurrentActionCountdownTimer { get; }
	int CurrentChain { get; }
	ComboSettingsSO CurrentComboSettings { get; }
	ComboChainElement CurrentComboValues { get; }
	int HighestFingerCount { get; }
	bool OnATappingChain { get; }
	Vector3 PositionOfLastTap { get; }
	TapSettingsSO TapSettings { get; set; }
	float TimeRemainingUntilChainBreaks { get; }
	bool Enabled { get; set; }

	void Clean();
	bool AnySideOfScreenIsBeingTapped();
	void NextChainBecomeAvailable();
	void RegisterOnComboChainIncreaseCallback(UnityAction Action);
	void RegisterOnComboEndCallback(UnityAction Action);

}
