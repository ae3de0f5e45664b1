#region USING
using UnityEngine;
using UnityEngine.Events;
using Sakura;
using UnityEngine.SceneManagement;
#endregion

public class MenuLevelSelect : MenuScreen, IMenuLevelSelect
{
	#region Static Properties
	public static IMenuLevelSelect Instance { get; private set; }
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		base.Awake ();
	}

	#region General Methods
	/// <summary>
	/// Base call first so the back sound plays, then the transition swaps this screen for the main
	/// menu.
	/// </summary>
	public override void OnBackPressed ()
	{
		base.OnBackPressed();
		MenuTransition.Instance.StartTransition (ShowMainMenu);
	}
	public void ShowMainMenu()
	{
		//Hide this menu//
		Hide();
		//Show the main menu//
		MenuMainMenu.Instance.Show ();
		Hero.Instance.GO.SetActive (true);
		//Hide transition//
		MenuTransition.Instance.EndTransition ();
	}
		
	//IMenuScreen methods//
	public override void Show ()
	{
		//Show the menu//
		base.Show ();

		// Checked on show because level select can be reached from a level, where the menu music
		// may not be playing.
		MenuMainMenu.Instance.VerifyPlayingMenusMusic ();

		//Show the Previous levels//
		LevelLoaderManager.Instance.ShowLevels (LevelLoaderManager.ELevelsToShow.Default);
	}
	#endregion
}
