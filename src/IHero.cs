/*
 * Declares the player hero: its settings, its state machine, the weapon and paint-can parents,
 * input, audio and an invulnerability flasher. Actions such as Heal, PerformUltra and Dodge are
 * paired with events whose signatures match the IHeroAudios handlers.
 */
using System;
using UnityEngine;
using UnityEngineWrapper;
using SollaVik.Audio;

public interface IHero : IActor {

	IHeroSettingsSO Settings{get;}
	IHeroState HeroState{get;}
	IUnityTransform WeaponParent{get;}
	IUnityTransform PaintCanParent{get;}
	bool UsingWeapon{get;}
	IWeapon CurrentWeapon{get;}
	bool Invulnerable{get; set;}
	IInputManager Input{get;}
	float UltraPercent{get; set;}
	IAudioPlayer AudioPlayer{get;}
	ISpriteFlasher InvulnerabilityFlasher{get;}

	void GrabWeapon(IWeapon weapon);
	void LoseWeapon();
	void Dodge();
	void PerformUltra();
	void HeroAttacked(IComboChainElement combo);
	void HookCharacterControlsWithManager();
	void Heal(float healAmt);
	void FillUltra(float toAdd);
	void EndInvulnerabilityFlashing();
	UnityGameObject GetGameObject();
	event Action OnHeal;
	event Action OnUltra;
	/// <summary>
	/// Carries the combo element that hit the hero, with the same shape as
	/// IHeroAudios.OnHeroAttacked.
	/// </summary>
	event Action<IComboChainElement> OnHeroAttacked;
	event Action OnDodge;
	event Action OnHeroDefeated;
	event Action OnStaggered;
	event Action OnChingazoReceived;

}
