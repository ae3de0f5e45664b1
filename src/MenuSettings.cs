#region USING
using UnityEngine;
using Sakura;
using UnityEngine.UI;
#endregion

/// <summary>
/// Settings overlay with music and sound effect volume sliders, opened from the main menu or from
/// pause.
/// </summary>
public class MenuSettings : MenuScreen, IMenuSettings
{
	#region STATIC PROPERTIES
	public static IMenuSettings Instance { get; private set; }
	#endregion

	#region INSPECTOR
	[Header ("Settings Menu")]
	public GameObject titleGO;
	public GameObject darkCurtainGO;		
	public SakuraFloat musicVolume;
	public SakuraFloat sfxVolume;
	public Slider musicSlider;
	public Slider sfxSlider;
	public MenuAudiosSO menuAudiosSettings;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityGameObject TitleGO { get; private set; }
	public UnityEngineWrapper.IUnityGameObject DarkCurtainGO { get; private set; }
	public float BackDelay { get; private set; }
	#endregion

	#region PRIVATE VARIABLES
	private bool backPressed;
	private float backPressTime;
	#endregion

	#region INSPECTOR VARIABLES
	public float backDelay = .5f;
	#endregion

	#region UPDATED PROPERTIES
	public IMenuAudiosSO MenuAudiosSettings { get { return menuAudiosSettings; } }
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		//Service locator//
		ServiceLocator.MenuSettings = this;
		base.Awake ();
		//UnityEngineWrappers
		TitleGO = new UnityEngineWrapper.UnityGameObject (titleGO);
		DarkCurtainGO = new UnityEngineWrapper.UnityGameObject (darkCurtainGO);

		BackDelay = backDelay;

		//Update sliders values in case we changed it from the dropdown//
		sfxSlider.value = sfxVolume.LocalValue;
		musicSlider.value = musicVolume.LocalValue;
		GameSettingsManager.Instance.audioSettings.UpdateBGMVolume (musicVolume.LocalValue);
		GameSettingsManager.Instance.audioSettings.UpdateSEVolume (sfxVolume.LocalValue);
	}

	#region General Methods
	protected override void Update ()
	{
		base.Update ();
		// Real time is used so the delay still passes while the game is paused with timeScale at
		// 0, letting the back sound play before the menu closes.
		if (backPressed && Time.realtimeSinceStartup - backPressTime > backDelay)
			BackApplyEffect ();
	}

	//IMenuScreen methods//
	public override void Show ()
	{
		//Show the menu//
		base.Show ();

		//Check if main menu is shown or not//
		bool inLevel = LevelInformation.Instance != null;
		//Activate curtain or not and title accordingly//
		TitleGO.SetActive (inLevel);
		DarkCurtainGO.SetActive (!inLevel);
	}

	//See it the back button in the screen was pressed//
	public override void OnBackPressed ()
	{
		base.OnBackPressed ();
		backPressed = true;
		backPressTime = Time.realtimeSinceStartup;
	}

	//This is where we take actions-
	public void BackApplyEffect ()
	{		
		backPressed = false;
		//Hide this menu//
		Hide ();

		//If it was opened from the main menu//
		if (MenuMainMenu.Instance.IsShown ())
		{
			//Give control back to the main menu//
			MenuMainMenu.Instance.BackFromSettings ();
			Singleton<InputManager>.Instance.SetAndroidBackButtonAction (MenuMainMenu.Instance.AndroidBackButtonAction);
		} else//Otherwise if it's opened from level//
		{
			//Show pause buttons//
			MenuPause.Instance.ToggleButtons (true);
			Singleton<InputManager>.Instance.SetAndroidBackButtonAction (MenuPause.Instance.AndroidBackButtonAction);
		}
	}

	/// <summary>
	/// Slider callback. The value is stored, and false is passed to UpdateBGMVolume.
	/// </summary>
	public void UpdateMusicVolume (float newVolume)
	{
		musicVolume.LocalValue = newVolume;
		GameSettingsManager.Instance.audioSettings.UpdateBGMVolume(newVolume, false);
	}

	public void UpdateSFXVolume (float newVolume)
	{
		sfxVolume.LocalValue = newVolume;
		GameSettingsManager.Instance.audioSettings.UpdateSEVolume(newVolume, false);
	}
	#endregion
}
