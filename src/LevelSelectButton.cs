using Sakura;
using Sakura.Core;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//This button will hold an information of the level that will corresponded to it.
public class LevelSelectButton : CustomMonoBehaviour
{

    #region Fields And Properties
    #region Level Generation And Runtime Editing

    #region Runtime Definable
    [Header("Runtime Definable")]
    [ReadOnly]
    public LevelToLoadInformation levelInformation;
    #endregion

    #region Pre-Defined Settings
    [Header("Pre-Defined Settings")]
    public Text levelText;
    public Text levelNumber;
    public Image levelOutlineImage;
    public Image levelBackgroundImage;
    public GameObject scoreGO;
    public Text scoreAmtText;
    #endregion
    #endregion

    private Button _thisButton;
    private WaitForSeconds _waitForLoadingScene;
    #endregion

    #region Methods

    #region Unity
    /// <summary>
    /// Reads the manager settings, so the LevelLoaderManager singleton must exist before this Awake
    /// runs.
    /// </summary>
    private void Awake()
    {
        //Get reference to the button
        _thisButton = levelBackgroundImage.gameObject.GetComponent<Button>();
        _waitForLoadingScene = new WaitForSeconds(Singleton<LevelLoaderManager>.Instance.settings.minimumBackgroundShowTime);
    }
    #endregion

    /// <summary>
    /// Initializes the LevelSelect button according to the information.
    /// </summary>
    /// <remarks>
    /// Sets the level information and changes the outline image as well as the loader's image of the level button.
    /// </remarks>
    /// <param name="information">Information of the level that button will pass to play.</param>
    public void Initialize(LevelToLoadInformation information)
    {
        //Set information of level
        levelInformation = information;

        //Reenable the gameobject if it was previously deactivated
        gameObject.SetActive(true);
        _thisButton.interactable = true;

        //Set both the background and outline image
        levelBackgroundImage.sprite = information.backgroundImage;
        levelOutlineImage.sprite = information.outlineImage;

        //If level is endless then leave the label empty, otherwise show a number that represents how many levels there are before an endless.
        //Ex. If currently the button is displaying the 8th level asset, but there were 2 endless levels before it, show the number 6.
        if (information.isEndless)
        {
            levelText.text = String.Empty;
            levelNumber.text = String.Empty;
        }
        else
        {
            levelText.text = "LVL";
            // The count is taken up to levelNumber - 1. Level 8 with two cleared endless levels
            // before it shows 6.
            levelNumber.text = (information.levelNumber - Singleton<LevelLoaderManager>.Instance.TotalAvailableEndlessLevelsBeforeCurrentLevel(information.levelNumber - 1)).ToString();
        }

        //Automatically disable the score if the level has not been played yet
        bool isActive = information.bestScoreVariable.SimulatedLocalValue > 0;
        scoreGO.SetActive(isActive);

        //Otherwise, show the best score
        if (isActive)
        {
            // The "#,0" format adds group separators.
            scoreAmtText.text = information.bestScoreVariable.SimulatedLocalValue.ToString("#,0");
        }
    }

    /// <summary>
    /// Runs Initialize first to set the art and then overrides it, so the order matters; the locked
    /// frame replaces the outline.
    /// </summary>
    public void DisableButton(LevelToLoadInformation level)
    {
        //Set information of level to the current button
        Initialize(level);

        levelText.text = String.Empty;
        levelNumber.text = String.Empty;
        levelOutlineImage.sprite = Singleton<LevelLoaderManager>.Instance.settings.lockedLevelFrame;
        //Make the button non interactable
        _thisButton.interactable = false;
    }

    public void HideButton()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the sprites but leaves levelInformation unchanged.
    /// </summary>
    public void MarkAsNextRelease()
    {
        gameObject.SetActive(true);
        _thisButton.interactable = false;
        levelNumber.text = String.Empty;
        levelText.text = String.Empty;

        levelBackgroundImage.sprite = Singleton<LevelLoaderManager>.Instance.settings.nextReleaseImage;
        levelOutlineImage.sprite = Singleton<LevelLoaderManager>.Instance.settings.nextReleaseImage;
    }

    /// <summary>
    /// Assigns the levelToBeLoaded value to the LevelManager so that it can load the corresponding scene. Then calls the SceneLoader to load that level.
    /// </summary>
    public void LoadLevel()
    {
        // Empty slots and levels with missing scene, video or art do nothing; the video name must
        // be non-empty here, with "None" meaning no video.
        if (levelInformation == null || !levelInformation.AreFieldsFilled)
        {
            return;
        }

        MenuTransition.Instance.StartTransition(LoadLevelSequence);
    }

    public void LoadLevelSequence()
    {
        LoadLevelSequence(false, false);
    }

    /// <summary>
    /// A level plays its intro path when it is above maxSeenLevel and forceSkipVideo is false, and
    /// an endless level also whenever skipEndlessScreen is false; otherwise it goes straight to the
    /// loading screen.
    /// </summary>
    public void LoadLevelSequence(bool forceSkipVideo = false, bool skipEndlessScreen = false)
    {
        MenuMainMenu.Instance.StopMenusMusic();

        if ((Singleton<LevelLoaderManager>.Instance.maxSeenLevel.LocalValue < levelInformation.levelNumber && !forceSkipVideo) || (levelInformation.isEndless && !skipEndlessScreen))
        {
            //Show the black background while the video plays
            ShowBlackBackground(skipEndlessScreen);
        }
        else //Level has been loaded before
        {
            ShowLevelLoadingScreen();
        }
    }



    //Specific version of ShowScreen for the actual level loading image, so not to conflict with the Video player and Endless screen
    private void ShowLevelLoadingScreen()
    {
        // Must be called during a transition, because it ends that transition with
        // StartLoadingLevel.
        Singleton<LevelLoaderManager>.Instance.ShowLevelLoadingScreen(levelInformation.loadingScreen);
        Singleton<AdsManager>.Instance.HideBanner();
        Singleton<LevelLoaderManager>.Instance.tipText.text = Singleton<ReleaseManager>.Instance.settings.RandomTip;
        MenuTransition.Instance.EndTransition(StartLoadingLevel);
    }
    private void ShowEndlessScreen()
    {
        MenuEndless.Instance.Show(levelInformation);
        MenuTransition.Instance.EndTransition(null);
    }

    //Shows the black background before playing level/video/endless sequences
    private void ShowBlackBackground(bool skipEndlessScreen = false)
    {
        //Only update the need for seeing any kind of video if the level has never been loaded before
        if (levelInformation.levelNumber > Singleton<LevelLoaderManager>.Instance.maxSeenLevel.LocalValue)
        {
            Singleton<LevelLoaderManager>.Instance.maxSeenLevel.LocalValue = levelInformation.levelNumber;
        }

        Singleton<LevelLoaderManager>.Instance.ShowBlackBackground();

        // A video takes priority over the endless screen; after the video, the endless screen is
        // shown if this is an endless level.
        if (!levelInformation.videoToLoad.Equals(string.Empty) && !levelInformation.videoToLoad.Equals("None"))
        {
            MenuTransition.Instance.EndTransition(StartLoadingVideo);
        }
        else if (levelInformation.isEndless && !skipEndlessScreen)
        {
            ShowEndlessScreen();
        }
        else
        {
            ShowLevelLoadingScreen();
        }


    }

    private void StartLoadingVideo()
    {
        Singleton<AdsManager>.Instance.HideBanner();
        //Play the storyline video
        Handheld.PlayFullScreenMovie(levelInformation.videoToLoad + Singleton<LevelLoaderManager>.Instance.settings.videoExtension, Color.black, FullScreenMovieControlMode.Minimal);

        //Hide all the elements when play is close
        if (levelInformation.isEndless)
        {
            MenuTransition.Instance.StartTransition(ShowEndlessScreen);
        }
        else
        {
            MenuTransition.Instance.StartTransition(ShowLevelLoadingScreen);
        }
    }

    private void StartLoadingLevel()
    {
        StartCoroutine(IEStartLoadingLevelWaitForInput());
    }

    /// <summary>
    /// The load starts first and the minimum display time runs alongside it. Unity's async progress
    /// stops at 0.9 while activation is held, so 0.9 means ready.
    /// </summary>
    private IEnumerator IEStartLoadingLevelWaitForInput()
    {
        Singleton<LevelLoaderManager>.Instance.levelLoaded = this.levelInformation;
        Singleton<LevelLoaderManager>.Instance.StartLoadingLevel(levelInformation.sceneToLoad);

        //Wait for the minimum amount of time for the level loading screen
        yield return _waitForLoadingScene;

        //Wait until the level has been loaded
        while (Singleton<LevelLoaderManager>.Instance.levelThatIsBeingLoaded.progress < 0.9f)
        {
            yield return null;
        }

        //Show the text
        Singleton<LevelLoaderManager>.Instance.pressAnywhereToContinue.SetActive(true);

        //Disable all interaction in the selectors
        MenuLevelSelect.Instance.CanvGroup.blocksRaycasts = false;

        //Wait for player to touch
        while (Singleton<InputManager>.Instance.IsScreenBeingTouched == false)
        {
            yield return null;
        }

        MenuTransition.Instance.StartTransition(LoadLevelAction);

        yield return null;
    }

    private void LoadLevelAction()
    {
        Singleton<AdsManager>.Instance.ShowBanner();
        Singleton<LevelLoaderManager>.Instance.pressAnywhereToContinue.SetActive(false);
        MenuLevelSelect.Instance.Hide();

        // Activating the held scene replaces the loaded scenes, because it was loaded in Single
        // mode.
        Singleton<LevelLoaderManager>.Instance.levelThatIsBeingLoaded.allowSceneActivation = true;

        MenuTransition.Instance.EndTransition(null);
    }

    #endregion
}
