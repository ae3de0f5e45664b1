/*
 * Declares the settings screen with its title and dark curtain objects, menu audio, a back delay
 * and BackApplyEffect.
 */
using SollaVik.Audio;
using UnityEngine;
using UnityEngineWrapper;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;

public interface IMenuSettings : IMenuScreen {

	IUnityGameObject TitleGO{get;}
	IUnityGameObject DarkCurtainGO {get;}
	float BackDelay {get;}
	IMenuAudiosSO MenuAudiosSettings {get;} 
	void BackApplyEffect();

}
