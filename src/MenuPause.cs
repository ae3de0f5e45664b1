/*
 * Drives the in-level pause screen. Back resumes play, settings hides the three buttons and opens
 * the settings menu, and quit hides this screen to ask for confirmation, reopening it on "no". On
 * "yes" a transition starts, an interstitial is tried, and QuitShowMainMenu resumes play, stops
 * level music, abandons the level, loads "Empty" and shows the main menu.
 */
#region USING
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sakura;
using Sakura.Core;
#endregion

public class MenuPause : MenuScreen, IMenuPause
{
	#region STATIC PROPERTIES
	public static IMenuPause Instance { get; private set; }
	#endregion

	#region INSPECTOR
	public GameObject continueGO;
	public GameObject settingsGO;
	public GameObject quitGO;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityGameObject ContinueGO { get; private set; }
	public UnityEngineWrapper.IUnityGameObject SettingsGO { get; private set; }
	public UnityEngineWrapper.IUnityGameObject QuitGO { get; private set; }
	#endregion

	#region PRIVATE VARIABLES
	//Delay animations-
	private bool toLoadMainMenu = false;	
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		//UnityEngineWrappers
		ContinueGO = new UnityEngineWrapper.UnityGameObject (continueGO);
		SettingsGO = new UnityEngineWrapper.UnityGameObject (settingsGO);
		QuitGO = new UnityEngineWrapper.UnityGameObject (quitGO);		
		base.Awake ();
	}

	#region General Methods
	protected override void Update ()
	{
		base.Update ();
		//Check to change scene//
		if (toLoadMainMenu)
			QuitShowMainMenu ();
	}

	//Toggle buttons//
	public void ToggleButtons (bool on)
	{
		ContinueGO.SetActive (on);
		SettingsGO.SetActive (on);
		QuitGO.SetActive (on);
	}

	//Buttons logic//
	public override void OnBackPressed ()
	{
		base.OnBackPressed ();
		HUD.Instance.ResumeGame (false);
	}
	public void OnSettingsPressed ()
	{
		ToggleButtons (false);
		MenuSettings.Instance.Show ();
	}
	public void OnQuitPressed ()
	{
		Hide ();
		MenuConfirmation.Instance.Ask (QuitYes, QuitNo);
	}
	public void QuitNo ()
	{
		Show ();
	}
	public void QuitYes ()
	{	
		MenuTransition.Instance.StartTransition (QuitTryInterstitial);											
		MenuTransition.Instance.CleanOldScene ();
	}
	public void QuitTryInterstitial ()
	{
		// OnQuitPressed hid this screen, and Update does not run on an inactive object. Showing it
		// again lets Update act on the flag set after an ad.
		Show ();
		bool hasInterstitial = AdsManager.Instance.TryShowInterstitial (ScheduleLoadMainMenu);
		if(!hasInterstitial)
			QuitShowMainMenu ();	
	}

	public void ScheduleLoadMainMenu ()
	{
		toLoadMainMenu = true;
	}
	public void QuitShowMainMenu ()
	{
		// Cleared first so Update does not run the exit twice.
		toLoadMainMenu = false;

		//Make sure to resume the game//
		HUD.Instance.ResumeGame (true);
		LevelInformation.Instance.StopMusic ();
		//End the level//
		LevelManager.Instance.AbandonLevel ();

		//Go back to the menus//
		SakuraSceneManager.LoadScene("Empty");

		//Initialize and show the main menu//
		MenuMainMenu.Instance.Show ();
		MenuTransition.Instance.EndTransition ();
		// Hiding comes last, after the main menu is shown, which also stops Update from polling
		// the flag.
		Hide ();
	}
	#endregion
}
