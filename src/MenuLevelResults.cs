/*
 * Runs the level results screen. Awake wraps the inspector widgets and builds three score text
 * animators. Show loads the "Empty" scene, resets the texts, sets the level label and, for normal
 * levels, picks the normal graphic. AddPoints counts up the total and points and passes
 * AddBonusDelayed to the points animator, which chains the delayed bonus step. The Levels and Next
 * buttons start a transition and try an interstitial ad, then either change screen at once or set
 * a flag that Update acts on.
 */
#region USING
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Sakura;
using Sakura.Core;
#endregion

public class MenuLevelResults : MenuScreen, IMenuLevelResults
{
	#region STATIC PROPERTIES
	public static IMenuLevelResults Instance { get; private set; }
	#endregion

	#region INSPECTOR
	[Header ("Level Results")]
	public MenuLevelResultsSettingsSO settings;
	public Text totalAmtText;
	public Text pointsAmtText;
	public Text bonusAmtText;
	public Image frameImg;
	public GameObject itemUnlockedGameObject;
	public Image itemUnlockedGraphic;
	public Text levelNumberText;
	public Image levelCompleteGraphic;
	public MaskableGraphic [] tipElements;
	#endregion

	#region PUBLIC PROPERTIES
	public UnityEngineWrapper.IUnityText TotalAmtText { get; private set; }
	public UnityEngineWrapper.IUnityText PointsAmtText { get; private set; }
	public UnityEngineWrapper.IUnityText BonusAmtText { get; private set; }
	public UnityEngineWrapper.IUnityAnimator Anim { get; private set; }
	public UnityEngineWrapper.IUnityImage FrameImg { get; private set; }
	public UnityEngineWrapper.IUnityText LevelNumberText { get; private set; }
	public IScoreTextAnimator TotalTextAnim { get; private set; }
	public IScoreTextAnimator PointsTextAnim { get; private set; }
	public IScoreTextAnimator BonusTextAnim { get; private set; }
	public UnityEngineWrapper.IUnityImage LevelCompleteGraphic { get; private set; }
	public UnityEngineWrapper.IUnityImage ItemUnlockedGraphic { get; private set; }
	public UnityEngineWrapper.UnityGameObject ItemUnlockedGameObject { get; private set; }
	#endregion

	#region PRIVATE VARIABLES
	//Delay animations//	
	private bool toGoToLevelSelect = false;			
	/// <summary>
	/// These flags let the ad callback hand the screen change over to this object's Update, so
	/// GoToLevelSelect and GoToNextLevel run there rather than inside the callback.
	/// </summary>
	private bool toGoToNextLevel = false;	
	#endregion

	protected override void Awake ()
	{
		//Singleton//
		Instance = this;

		//UnityEngineWrappers
		TotalAmtText = new UnityEngineWrapper.UnityText (totalAmtText);
		PointsAmtText = new UnityEngineWrapper.UnityText (pointsAmtText);
		BonusAmtText = new UnityEngineWrapper.UnityText (bonusAmtText);
		Anim = new UnityEngineWrapper.UnityAnimator(GetComponent<Animator> ());
		FrameImg = new UnityEngineWrapper.UnityImage (frameImg);
		LevelNumberText = new UnityEngineWrapper.UnityText (levelNumberText);
		//Text animators//
		TotalTextAnim = new ScoreTextAnimator (TotalAmtText, this, .01f);
		PointsTextAnim = new ScoreTextAnimator (PointsAmtText, this, .01f);
		BonusTextAnim = new ScoreTextAnimator (BonusAmtText, this, .01f);

		LevelCompleteGraphic = new UnityEngineWrapper.UnityImage (levelCompleteGraphic);
		ItemUnlockedGameObject = new UnityEngineWrapper.UnityGameObject (itemUnlockedGameObject);
		ItemUnlockedGraphic = new UnityEngineWrapper.UnityImage(itemUnlockedGraphic);

		// Tips start disabled; AddBonus enables them when no ads are shown at level end.
		for (int i = 0; i < tipElements.Length; i++) 
		{
			tipElements [i].enabled = false;
		}

		// base.Awake runs last; it calls the overridden Hide, which disables the tips again, and
		// adds the normal-button listener to child buttons.
		base.Awake ();
	}

	#region GENERAL METHODS
	/// <summary>
	/// Hide deactivates this GameObject, so this runs on each hide and resets all three score
	/// animators before the screen can be shown again.
	/// </summary>
	void OnDisable ()
	{			
		//Reset the anim //
		TotalTextAnim.Reset ();
		PointsTextAnim.Reset ();	
		BonusTextAnim.Reset ();
	}

	protected override void Update ()
	{
		base.Update ();
		//Check to change scene//
		if (toGoToLevelSelect) {
			// The else-if gives level select priority when both flags are set.
			GoToLevelSelect ();			
		} else if (toGoToNextLevel) {
			GoToNextLevel ();		
		}
	}

	//IMenuScreen methods//
	public override void Show ()
	{
		//Show the menu//
		base.Show ();	

		//Change scene//
		SakuraSceneManager.LoadScene("Empty");	

		//Initialize some animations//
		PrepareShowResults ();

		//Show if it's an endless//
		var levelInfo = LevelLoaderManager.Instance.levelLoaded;
		var globalLvlNum = levelInfo.levelNumber;
		// Endless levels show their name; normal levels show the global number minus the endless
		// count. Example: level 7 with a method result of 2 for argument 6 reads "5". Endless ends
		// leave the graphic to PrepareEndlessLevelEnd, which Show does not call.
		LevelNumberText.text =levelInfo.isEndless ? levelInfo.endlessName : (globalLvlNum - LevelLoaderManager.Instance.TotalAvailableEndlessLevelsBeforeCurrentLevel (globalLvlNum - 1)).ToString();

		//Check if it's endless or normal//
		if (!levelInfo.isEndless)
			PrepareNormalLevelEnd ();
	}

	public override void Hide ()
	{
		for (int i = 0; i < tipElements.Length; i++) {
			tipElements [i].enabled = false;
		}
			
		//Hide the menu//
		base.Hide ();
	}

	/// <summary>
	/// The "Off" trigger resets the frame animation, and the total is hidden as a transparent "0".
	/// Points and bonus get their final values with "#,0" grouping, so 12345 shows as 12,345 under
	/// a comma-grouping culture.
	/// </summary>
	public void PrepareShowResults ()
	{
		//Initialize some animations//
		//Title frame animator//
		Anim.SetTrigger ("Off");
		//Total animators//
		TotalAmtText.color = Colors.transparent;
		TotalAmtText.text = "0";
		//Header animator//
		PointsAmtText.text = LevelManager.Instance.LevelRawScore.ToString ("#,0");
		//Bonus animator//
		BonusAmtText.text = LevelManager.Instance.LevelBonus.ToString ("#,0");
	}

	public void PrepareNormalLevelEnd ()
	{
		// Normal level ends hide the unlocked-item panel.
		itemUnlockedGameObject.SetActive(false);
		levelCompleteGraphic.sprite = settings.normalLevelCompleteGraphic;
	}

	public void PrepareEndlessLevelEnd (bool rewardUnlocked, Sprite rewardSprite)
	{
		itemUnlockedGraphic.sprite = rewardSprite;
		// The sprite is set even when nothing was unlocked; the panel is then simply inactive.
		itemUnlockedGameObject.SetActive(rewardUnlocked);

		levelCompleteGraphic.sprite = settings.endlessLevelCompleteGraphic;
	}
		
	//To show information on the results screen//
	public void AnimateResults ()
	{
		//Start frame animation//
		Anim.SetTrigger ("Frame");	
	}

	/// <summary>
	/// The total becomes visible and counts to the raw score. The points animator is given 0,
	/// AddBonusDelayed and the raw score, so the bonus step is chained onto it.
	/// </summary>
	public void AddPoints ()
	{
		//Summary//
		TotalAmtText.color = Color.white;
		TotalTextAnim.UpdateScore (LevelManager.Instance.LevelRawScore);
		//Header animator//
		PointsTextAnim.UpdateScore (0, AddBonusDelayed, LevelManager.Instance.LevelRawScore);
	}

	public void AddBonusDelayed ()
	{
		// Cancelling first makes a repeated call restart the delay instead of queuing a second
		// AddBonus. Invoke finds the method by its string name, so renaming AddBonus breaks this.
		CancelInvoke ("AddBonus");
		Invoke ("AddBonus", settings.addBonusDelay);
	}

	public void AddBonus ()
	{
		for (int i = 0; i < tipElements.Length; i++) 
		{
			// Tips show exactly when level-end ads are not being shown.
			tipElements[i].enabled = !LevelManager.Instance.ShowingAdsAtLevelEnd;
		}
		//Bonus animator//
		if (LevelManager.Instance.ShowingAdsAtLevelEnd) 
		{
			// Only when ads are shown does the total move on to LevelScore while the bonus counts
			// up from 0.
			TotalTextAnim.UpdateScore (LevelManager.Instance.LevelScore);
			BonusTextAnim.UpdateScore (0, null, LevelManager.Instance.LevelBonus);
		}
	}
	#endregion

	#region BUTTONS LOGIC
	//Called from button//
	public void OnLevelsButtonPressed ()
	{		
		// CancelInvoke with no arguments drops every pending invoke on this behaviour, including a
		// scheduled AddBonus, so it cannot fire mid-transition.
		CancelInvoke ();
		MenuTransition.Instance.StartTransition (LevelsButtonTryInterstitial);	
	}

	public void LevelsButtonTryInterstitial ()
	{
		// When an ad is shown, ScheduleGoToLevelSelect is handed over as the callback and Update
		// makes the change once the flag is set. Without one, the change happens immediately.
		bool hasInterstitial = AdsManager.Instance.TryShowInterstitial (ScheduleGoToLevelSelect);
		if (!hasInterstitial)
			GoToLevelSelect ();	
	}

	//Delayed methods//
	public void ScheduleGoToLevelSelect ()
	{	
		toGoToLevelSelect = true;
	}

	public void GoToLevelSelect ()
	{
		// The flag is cleared first so Update does not repeat the change on the next frame.
		toGoToLevelSelect = false;

		MenuTransition.Instance.EndTransition (null);
		//Get the level select manu//
		MenuLevelSelect.Instance.Show ();
		//Show the hero//
		Hero.Instance.GO.SetActive (true);
		//Hide this menu//
		Hide ();
	}

	//Called from button//
	public void OnNextButtonPressed ()
	{		
		CancelInvoke ();
		MenuTransition.Instance.StartTransition (NextButtonTryInterstitial);	
	}

	public void NextButtonTryInterstitial ()
	{
		bool hasInterstitial = AdsManager.Instance.TryShowInterstitial (ScheduleGoToNextLevel);
		if (!hasInterstitial)
			GoToNextLevel ();
	}

	//Delayed methods//
	public void ScheduleGoToNextLevel ()
	{
		toGoToNextLevel = true;
	}

	public void GoToNextLevel ()
	{
		toGoToNextLevel = false;

		//Load the next level if we didn't reach the last level//
		int levelNumber = LevelLoaderManager.Instance.levelLoaded.levelNumber;
		// levelsList[levelNumber] is used as the following level. Example: level 3 is loaded with
		// a maximum of 10, and entry 3 is not endless, so it loads. With a maximum of 3, or an
		// endless entry 3, it falls back.
		bool loadNextLevel = levelNumber < ReleaseManager.Instance.MaxAllowedLevelUnlock && !LevelLoaderManager.Instance.settings.levelsList [levelNumber].isEndless;
		if (loadNextLevel) 
		{
			var nextLevel = LevelLoaderManager.Instance.settings.levelsList [levelNumber];
			//Show the level select and load the next level from it//				
			MenuLevelSelect.Instance.Show();
			// Show runs first, because MenuLevelSelect.Show calls LevelLoaderManager.ShowLevels.
			// Only then is button 0 re-initialized with the next level and its load sequence
			// started.
			LevelLoaderManager.Instance.selectableLevelButtons [0].Initialize(nextLevel);
			LevelLoaderManager.Instance.selectableLevelButtons [0].LoadLevelSequence ();
		}
		else
		{
			MenuLevelSelect.Instance.Show();
			// With no next level to load, the player lands on level select and the transition is
			// ended here.
			MenuTransition.Instance.EndTransition (null);
		}
		
		//Hide results menu//
		Hide ();
	}
	#endregion
}
