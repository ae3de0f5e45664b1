/*
 * Holds one hero's serialized tuning and exposes each field read-only through IHeroSettingsSO.
 * Hero reads HP for the maximum and for the health percentage. HookCharacterControlsWithManager
 * hands the drag, tap, combo, weapon-combo and hold assets to the input managers. HeroState.Moving
 * reads MovementSpeed, and the audio asset feeds HeroAudio.
 */
using Sakura;
using UnityEngine;
using SollaVik.Audio;

public class HeroSettingsSO : UnlockableSO, IHeroSettingsSO
{
	/// <summary>
	/// Used as the clamp ceiling in Heal and as the value RestoreHP writes. With 0,
	/// CurrentHpPercent divides by zero and gives a non-finite float.
	/// </summary>
	[Tooltip("Determines the MAX hp of a given hero.")]
	public float hp;
	/// <summary>
	/// Units per second along the normalized drag direction. At 4 and a frame of 0.02 s the hero
	/// moves 0.08 units.
	/// </summary>
	[Tooltip("Determines the MAX movement speed of a given hero.")]
	public float movementSpeed;
	[Tooltip("Determines the movement settings of a given hero.For the time being, that is just if the UI layer set in LeanTouch should be ignored or not.")]
	public DragSettingsSO movementSettings;
	[Tooltip("Settings file that determines how the dodge action will be triggered.Involves settings such as time between taps, amount of taps, etc.")]
	public TapSettingsSO dodgeSettings;
	[Tooltip("Settings file that determines how the attack sequence will take place via tapping.Involves settings such as time between taps, amount of taps, etc.")]
	public TapSettingsSO comboTapSettings;
	[Tooltip("Determines the possible combos a hero can do, and their respective important values.")]
	public ComboSettingsSO comboSettings;
	public ComboSettingsSO chargedComboSettings;
	[Tooltip("Determines combo settings when using a weapon.")]
	public ComboSettingsSO comboWeaponSettings;
	[Tooltip("Determines the way in which the charged attack will be triggered.Involves minimum hold time, maximum hold time, etc.")]
	public TouchHoldSettingsSO chargedAttackSettings;
	[Tooltip("Contains the audio settings when certaion actions are performed, such as hitting or dying")]
	public HeroAudioSO audioSettings;

	public float HP => hp;

	public float MovementSpeed => movementSpeed;

	public DragSettingsSO MovementSettings => movementSettings;

	public TapSettingsSO DodgeSettings => dodgeSettings;

	public TapSettingsSO ComboTapSettings => comboTapSettings;

	public ComboSettingsSO ComboSettings => comboSettings;

	public ComboSettingsSO ChargedComboSettings => chargedComboSettings;
	
	public ComboSettingsSO ComboWeaponSettings => comboWeaponSettings;
	public TouchHoldSettingsSO ChargedAttackSettings => chargedAttackSettings;
	/// <summary>
	/// Exposes the concrete HeroAudioSO through its interface for HeroAudio.
	/// </summary>
	public IHeroAudioSO AudioSettings => audioSettings;
}
