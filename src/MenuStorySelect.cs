/*
 * Story-selection screen that registers itself as the static instance. On back it raises the back
 * event, for the back sound, and then transitions to the main menu.
 */
#region USING
using UnityEngine;
using UnityEngine.Events;
using Sakura;
#endregion

public class MenuStorySelect : MenuScreen, IMenuStorySelect
{
	#region Static Properties
	public static IMenuStorySelect Instance { get; private set; }
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		base.Awake ();
	}

	#region General Methods
	public void PlayStory ()
	{
	}
	public override void OnBackPressed ()
	{
		base.OnBackPressed();
		// ShowMainMenu runs as the transition's callback; it hides this screen, shows the main
		// menu and ends the transition.
		MenuTransition.Instance.StartTransition (ShowMainMenu);
	}
	public void ShowMainMenu()
	{
		//Hide this menu//
		Hide();
		//Show the main menu//
		MenuMainMenu.Instance.Show ();
		//Hide transition//
		MenuTransition.Instance.EndTransition ();
	}
	#endregion
}
