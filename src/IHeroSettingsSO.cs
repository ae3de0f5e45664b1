/*
 * Declares hero tuning data: HP, speed, audio, and settings for drag movement, combo taps, dodge
 * taps and charged holds, plus the combo sets.
 */
using SollaVik.Audio;

public interface IHeroSettingsSO {

	TouchHoldSettingsSO ChargedAttackSettings{get;}
	ComboSettingsSO ComboSettings{get;}
	ComboSettingsSO ComboWeaponSettings{get;}
	ComboSettingsSO ChargedComboSettings{get;}
	TapSettingsSO ComboTapSettings{get;}
	TapSettingsSO DodgeSettings{get;}
	float HP{get;}
	float MovementSpeed{get;}
	DragSettingsSO MovementSettings{get;}
	IHeroAudioSO AudioSettings{get;}

}
