#region USING
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sakura;
#endregion

/// <summary>
/// Skin selector that cycles through StencilsManager.AvailableStencils with wrap-around and applies
/// each choice at once.
/// </summary>
public class MenuStencilSelect : MenuScreen, IMenuStencilSelect
{
	#region STATIC PROPERTIES
	public static IMenuStencilSelect Instance { get; private set; }
	#endregion

	#region INSPECTOR
	public Image stencilImg;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityImage StencilImage { get; private set; }
	#endregion

	#region DELEGATES
	public event System.Action OnShowNextStencil = delegate {};
	public event System.Action OnShowPreviousStencil = delegate {};
	#endregion

	#region PRIVATE VARIABLES
	private int shownIndex;
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		//UnityEngineWrappers
		StencilImage = new UnityEngineWrapper.UnityImage (stencilImg);
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
		// Starts from the current selection's index. It is -1 if the selected stencil isn't in the
		// list.
		shownIndex = Singleton<StencilsManager>.Instance.AvailableStencils.IndexOf(Singleton<StencilsManager>.Instance.SelectedStencil);
		SetSelectedSprite ();

		// The audio object stays alive through its event subscriptions to this screen.
		new MenuStencilSelectAudio (this, ServiceLocator.AudioPlayer, ServiceLocator.MenuSettings.MenuAudiosSettings);
	}

	#region BUTTONS LOGIC
	//These are stencils, but they are called heros from buttons//
	public void PeviousStencil ()
	{
		// Wraps from the first entry to the last.
		shownIndex--;
		//Make sure it doesn't break//
		//And follow the selection of the hero list from the levelinfo//
		if (shownIndex < 0)
			shownIndex = Singleton<StencilsManager>.Instance.AvailableStencils.Count - 1;

		//Apply the change to the manager//
		Singleton<StencilsManager>.Instance.SetSelectedStencil (shownIndex);
		//Update the hero image accordingly//
		SetSelectedSprite ();
		OnShowPreviousStencil ();
	}

	public void NextStencil ()
	{
		// Wraps from the last entry back to the first.
		shownIndex++;
		//Make sure it doesn't break//
		//And follow the selection of the hero list from the levelinfo//
		if (shownIndex >= Singleton<StencilsManager>.Instance.AvailableStencils.Count)
			shownIndex = 0;

		//Apply the change to the manager//
		Singleton<StencilsManager>.Instance.SetSelectedStencil (shownIndex);
		//Update the hero image accordingly//
		SetSelectedSprite ();
		OnShowNextStencil ();
	}
	#endregion

	#region General Methods
	public override void OnBackPressed ()
	{
		base.OnBackPressed ();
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

	//Update the selected one//
	public void SetSelectedSprite ()
	{
		//Update the UI image//
		StencilImage.sprite = Singleton<StencilsManager>.Instance.SelectedStencil.Spr;
		//Update the stencils image in the main menu//
		MenuMainMenu.Instance.UpdateCurrentStencilImage ();
	}
	#endregion
}
