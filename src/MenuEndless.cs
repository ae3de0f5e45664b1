/*
 * Drives the endless-level info screen. Show fills it from a LevelToLoadInformation and the
 * unlockables service, and its buttons lead to play, unlocks, leaderboards or back. Play reuses
 * the first level-select button as a launcher: it loads that button with the endless level and
 * runs its load sequence with the endless screen skipped, so the flow moves on to the video or the
 * loading screen. Screen changes pass a method to MenuTransition.StartTransition, and that method
 * swaps the screens.
 */
using Sakura;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuEndless : MenuScreen, IMenuEndless
{
    #region Fields And Properties
    [Header("Pre-Defined")]
    public MenuEndlessSettingsSO settings;

    #region Runtime Variables
    [ReadOnly]
    [Header("Runtime-Definable")]
    public LevelToLoadInformation endlessLevelToLoad;

    [SerializeField]
    private Text _taglineText;
    [SerializeField]
    private Text _titleText;
    [SerializeField]
    private Text _highScore;
    [SerializeField]
    private Text _nextUnlockDescription;
    [SerializeField]
    private Text _nextUnlockTitle;
    [SerializeField]
    private Text _nextUnlockLabel;
    [SerializeField]
    private Image _nextUnlockImage;
    #endregion
    #endregion

    #region IMPL IMenuEndless
    public static IMenuEndless Instance { get; private set;}

    public LevelToLoadInformation EndlessLevelToLoad { get => endlessLevelToLoad; set => endlessLevelToLoad = value; }
    public MenuEndlessSettingsSO Settings { get => settings; set => settings = value; }

    #endregion

    #region Methods
    #region Unity
    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }
    #endregion

    //Endless Information
    public void Show(LevelToLoadInformation endlessInformation)
    {
        Show();
        // The stored level is what the play, unlocks and leaderboard buttons act on later.
        EndlessLevelToLoad = endlessInformation;

        //Initialize the unlockables
        ServiceLocator.UnlockablesManager.Initialize(endlessInformation);

        _taglineText.text = endlessInformation.endlessTagline;
        _titleText.text = endlessInformation.endlessName;

        //Show high score
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Puts a comma after every third character, counted from the end of the plain score string.
        stringBuilder.Append(endlessInformation.bestScoreVariable.SimulatedLocalValue.ToString().AddCharEveryNthChar(',', 3, true));
        _highScore.text = stringBuilder.ToString();

        // In the all-cleared case the fixed settings texts and sprite are used, and the image's
        // rotation and scale are reset. The same Image is reused across shows, and the other
        // branch changes both per mission.
        if(ServiceLocator.UnlockablesManager.AllEndlessReleaseMissionsCleared)
        {
            _nextUnlockTitle.text = settings.allRewardsUnlockedTitle;
            _nextUnlockDescription.text = settings.allRewardsUnlockedDescription;
            _nextUnlockImage.sprite = settings.allRewardsUnlockedSprite;
            _nextUnlockLabel.text = string.Empty;
            _nextUnlockImage.rectTransform.localRotation = Quaternion.identity;
            _nextUnlockImage.rectTransform.localScale = Vector3.one;
        }
        else
        {
            _nextUnlockTitle.text = ServiceLocator.UnlockablesManager.CurrentMission.rewardName;
            _nextUnlockDescription.text = ServiceLocator.UnlockablesManager.CurrentMission.challengeDescription;
            _nextUnlockImage.sprite = ServiceLocator.UnlockablesManager.CurrentMission.rewardImage;
            _nextUnlockLabel.text = settings.nextReward;
            // The mission's rotation is applied about the z axis in degrees.
            _nextUnlockImage.rectTransform.localRotation = Quaternion.Euler(0, 0, ServiceLocator.UnlockablesManager.CurrentMission.rewardImageRotation);
            // Uniform scale: a rewardImageScale of 1.5 gives (1.5, 1.5, 1.5).
            _nextUnlockImage.rectTransform.localScale = Vector3.one * ServiceLocator.UnlockablesManager.CurrentMission.rewardImageScale;
        }
    }

    //EndlessScreen Buttons
    public void OnPlayButtonPressed()
    {
        MenuTransition.Instance.StartTransition(PlaySequence);
    }

    private void PlaySequence()
    {
        MenuLevelSelect.Instance.Show();
        // Initialize overwrites whatever level button 0 showed, so LoadLevelSequence reads this
        // endless level's information. The slot keeps these visuals until the level page is drawn
        // again.
        Singleton<LevelLoaderManager>.Instance.selectableLevelButtons[0].Initialize(EndlessLevelToLoad);
        // forceSkipVideo is false, so an unseen level's video still plays. skipEndlessScreen is
        // true, so the second condition in LoadLevelSequence is false and the flow does not route
        // back to this screen.
        Singleton<LevelLoaderManager>.Instance.selectableLevelButtons[0].LoadLevelSequence(false, true);

        //Lastly, hide this screen
        this.Hide();
    }

    public void OnUnlocksPressed()
    {
        // Reinitializes the unlockables for the stored level before the transition, as Show also
        // does.
        ServiceLocator.UnlockablesManager.Initialize(EndlessLevelToLoad);
        MenuTransition.Instance.StartTransition(ShowUnlocks);
    }

    public void OnLeaderBoardsPressed()
    {
        // Both platform IDs are passed along; this screen makes no platform choice.
        Singleton<LeaderboardsManager>.Instance.AttemptToPostScore(endlessLevelToLoad.bestScoreVariable.SimulatedLocalValue, EndlessLevelToLoad.androidLeaderBoardId, EndlessLevelToLoad.iOsLeaderBoardId);
    }

    public void ShowUnlocks()
    {
        Hide();
        MenuUnlocks.Instance.Show();
        MenuTransition.Instance.EndTransition(null);
    }


    public override void OnBackPressed()
    {
        MenuTransition.Instance.StartTransition(ShowLevelSelector);
    }

    public void ShowLevelSelector()
    {
        Hide();
        MenuLevelSelect.Instance.Show();
        MenuTransition.Instance.EndTransition(null);
    }
    #endregion
}
