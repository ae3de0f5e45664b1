/*
 * Declares right-screen tap-hold input: a hold timer, start and finish flags, settings, and
 * registered callbacks for hold start and hold end.
 */
using UnityEngine;
using UnityEngine.Events;

public interface ITapHoldOnRightScreen {

	bool Enabled {get; set;}
	void Clean();
	float HeldDownTimer { get; }
	TouchHoldSettingsSO Settings { get; set; }
	bool TapHoldHasFinished { get; }
	bool TapHoldHasStarted { get; }

	void RegisterOnHoldStartCallback(UnityAction Callback);
	void RegisterOnHoldEndCallback(UnityAction Callback);

}
