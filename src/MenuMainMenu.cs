#region USING
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sakura;
#endregion

public class MenuMainMenu : MenuScreen, IMenuMainMenu
{
	#region STATIC PROPERTIES
	public static IMenuMainMenu Instance { get; private set; }
	#endregion

	#region INSPECTOR
	[Header ("Main Menu")]
	public Image currentStencilImage;
	public Transform heroDisplayPosition;
	public Text scoreAmtText;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityImage CurrentStencilImage { get; private set; }
	public UnityEngineWrapper.IUnityTransform HeroDisplayPosition { get; private set; }
	public UnityEngineWrapper.IUnityText ScoreAmtText { get; private set; }
	/// <summary>
	/// Sum of the best scores of all non-endless levels. It is recomputed on every get, so callers
	/// should cache it when they need it more than once.
	/// </summary>
	public long GlobalScore {
		get {
			long globalscore = 0;
			for (int i = 0; i < LevelLoaderManager.Instance.settings.levelsList.Count; i++) {
				var levelInfo = LevelLoaderManager.Instance.settings.levelsList [i];
				if (!levelInfo.isEndless)
					globalscore += levelInfo.bestScoreVariable.SimulatedLocalValue;
			}
			return globalscore;
		}
	}
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;
		//UnityEngineWrappers
		CurrentStencilImage = new UnityEngineWrapper.UnityImage (currentStencilImage);
		HeroDisplayPosition = new UnityEngineWrapper.UnityTransform (heroDisplayPosition);
		ScoreAmtText = new UnityEngineWrapper.UnityText (scoreAmtText);
		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();

		//Need this so it starts as soon as the interface is created//
		UpdateCurrentStencilImage ();
	}

	#region General Methods
	//IMenuScreen methods//
	public override void Show ()
	{
		//Show the menu//
		base.Show ();

		var globalScore = GlobalScore;
		// A zero score uses the default format and shows "0".
		string scoreFormat = globalScore > 0 ? "#,0" : null;
		ScoreAmtText.text = GlobalScore.ToString (scoreFormat);

		//Place the hero where it should be on the main menu//
		Hero.Instance.SetPositionAtFloor (HeroDisplayPosition.position);
		CamMainMenu.Instance.GO.SetActive (true);

		VerifyPlayingMenusMusic ();
	}

	public override void Hide ()
	{
		base.Hide ();

		// The Started check covers a Hide from MenuScreen.Awake, which can run before the camera
		// has finished its own setup.
		if (CamMainMenu.Instance != null && CamMainMenu.Instance.Started)
			CamMainMenu.Instance.GO.SetActive (false);
	}

	#region Button Actions
	//Called from buttons//
	public void OnPlayButtonPressed ()
	{
		MenuTransition.Instance.StartTransition (ShowLevelSelector);
	}
	public void ShowLevelSelector()
	{
		//Hide this menu//
		Hide ();
		//Show the level selector, don't hide the Hero and camera//
		MenuLevelSelect.Instance.Show ();
		//Hide transition//
		MenuTransition.Instance.EndTransition ();
	}

	public void OnStencilPressed ()
	{
		//First initialize progress for stencils in case you just opened a new one at the end of level//
		Singleton<StencilsManager>.Instance.InitializeStencils ();

		MenuTransition.Instance.StartTransition (ShowStencilSelector);
	}
	public void ShowStencilSelector()
	{
		Hide ();
		MenuStencilSelect.Instance.Show ();
		MenuTransition.Instance.EndTransition ();
	}

	public void OnHeroChangePressed ()
	{
		MenuTransition.Instance.StartTransition (ShowHeroSelector);
	}
	/// <summary>
	/// Opens the same stencil screen as OnStencilPressed, but skips the InitializeStencils refresh.
	/// </summary>
	public void ShowHeroSelector ()
	{
		Hide ();
		MenuStencilSelect.Instance.Show ();
		MenuTransition.Instance.EndTransition ();
	}

	//Called from buttons//
	public void OnSettingsPressed ()
	{
		MenuSettings.Instance.Show ();
		CanvGroup.interactable = false;
		CamMainMenu.Instance.ToggleBlur (true);
	}
	//Settings call this when the close button is pressed//
	public void BackFromSettings ()
	{
		CanvGroup.interactable = true;
		CamMainMenu.Instance.ToggleBlur (false);
	}

	public void OnLeaderboardsPressed ()
	{
		Singleton<LeaderboardsManager>.Instance.AttemptToPostScore (GlobalScore, "LEADERBOARD_ID_PLACEHOLDER", "toppunks");
	}

	public void UpdateCurrentStencilImage ()
	{
		CurrentStencilImage.sprite = Singleton<StencilsManager>.Instance.SelectedStencil.Spr;
	}

	/// <summary>
	/// On the main menu the platform back button exits the app instead of pressing a back button.
	/// </summary>
	public override void AndroidBackButtonAction ()
	{
		//Back on the main menu quits the app//
		Application.Quit ();
	}

	/// <summary>
	/// Starts the looping menu music only if it isn't already playing, so repeat calls don't
	/// restart it.
	/// </summary>
	public void VerifyPlayingMenusMusic ()
	{		
		bool playingMenuMusic = ServiceLocator.AudioPlayer.IsThisSFXPlaying (ServiceLocator.MenuSettings.MenuAudiosSettings.Music);
		if(!playingMenuMusic)
			ServiceLocator.AudioPlayer.Play (ServiceLocator.MenuSettings.MenuAudiosSettings.Music, true);
	}
	public void StopMenusMusic()
	{		
		ServiceLocator.AudioPlayer.Stop (ServiceLocator.MenuSettings.MenuAudiosSettings.Music);
	}
	#endregion
	#endregion
}
