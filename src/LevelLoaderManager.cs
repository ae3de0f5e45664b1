using SollaVik.Audio;
using Sakura;
using Sakura.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngineWrapper;

/// <summary>
/// Keeps the level selector's paging window, the furthest seen and cleared levels, and the scene
/// load in progress; buttons always show ten consecutive level numbers starting at
/// displayedLevels.min.
/// </summary>
public class LevelLoaderManager : Singleton<LevelLoaderManager>, ILevelLoaderManager
{
    #region Fields And Properties
    #region Level Generation And Runtime Editing
    [ReadOnly]
    [Header("Runtime Definable")]
    public RangedInt displayedLevels;               //Level loader always start as 1 to 10. Increments to the left and right are done in intervals of 10.
    [ReadOnly]
    public LevelToLoadInformation levelLoaded;
    #endregion

    #region Scriptable Objects Loaded/Set By User
    [Header("Pre-Defined Settings")]
    public LevelLoaderManagerSettingsSO settings;
    #endregion

    [Tooltip("Holds the index of the last seen level.")]
    [Space(10)]
    public SakuraInt maxSeenLevel;
    public SakuraInt maxClearedLevel;

    /// <summary>
    /// Both events start with an empty handler, so they can be raised without a null check even
    /// before anything subscribes.
    /// </summary>
    public event Action OnShowPreviousLevels = () => { };
    public event Action OnShowNextLevels = () => { };

    #region Non Rundefinable Settings
    private const int MAX_LEVELS_ON_SCREEN = 10;

    [Space(10)]
    [Tooltip("A.K.A. the \"Previous Levels\" button.")]
    public Button leftButton;

    [Tooltip("A.K.A. the \"Next Levels\" button.")]
    public Button rightButton;

    [Tooltip("Image used when transitioning between a video and a level, so this is shown before the video starts.")]
    public Image backgroundImage;
    public Text tipText;
    public GameObject pressAnywhereToContinue;
    #endregion
    #region Helpers
    public AsyncOperation levelThatIsBeingLoaded;
    #endregion
    #endregion

    #region References
    [HideInInspector]
    [OnChangeCallback("Debug_KeepLevelPositionsSize")]
    public List<LevelSelectButton> selectableLevelButtons = new List<LevelSelectButton>(MAX_LEVELS_ON_SCREEN);
    #endregion

    #region Computed
    /// <summary>
    /// Pages start at 1, 11, 21 and so on, so any page after the first has a min above 1.
    /// </summary>
    public bool AreTherePreviousLevels => displayedLevels.min > 1;                  //Show previous levels button if the minimum displayed is greater than one, since we are just about to reach the first level.

    /// <summary>
    /// Compares against the unlock limit, which can include the next-release slot, so that slot's
    /// page can still be reached.
    /// </summary>
    public bool AreThereMoreLevels => displayedLevels.max < MaxAllowedLevelUnlock;  //Show next levels button if the maximum number is less than the maxunlocked levels.

    //Max level (including endless) the player can reach in the game
    public int MaxAllowedLevelUnlock => Singleton<ReleaseManager>.Instance.MaxAllowedLevelUnlock + (Singleton<ReleaseManager>.Instance.settings.isFinalRelease ? 0 : 1);

    /// <summary>
    /// Counts cleared endless levels whose list index is at or below currentLevel, scanning down
    /// from the release limit minus one; index 0 is never checked.
    /// </summary>
    public int TotalAvailableEndlessLevelsBeforeCurrentLevel(int currentLevel)
    {
        int totalLevels = 0;

        // Indices run from the release limit minus one down to 1, so levelsList must hold at least
        // that many entries.
        for (int i = Singleton<ReleaseManager>.Instance.settings.MaxAllowedLevedUnlock - 1; i > 0; i--)             //Iterate only in levels thare are allowed to be played, so start form the max allowed play level - 1
        {
            //Skip the levels that are beyond the current level
            if (currentLevel < i)
            {
                continue;
            }

            LevelToLoadInformation information = settings.levelsList[i];

            //If not endless, skip calculation
            if (information.isEndless == false)
            {
                continue;
            }

            //If the endless has been cleared
            if (information.levelNumber <= maxClearedLevel.LocalValue)
            {
                totalLevels++;
            }
        }

        return totalLevels;
    }
    #endregion

    #region IMPL ILevelLoaderManager
    public IUnityImage BackgroundImage { get; set; }
    public ILevelLoaderAudios LevelLoaderAudio { get; set; }

    #endregion



    #region Methods

    #region Unity

    /// <summary>
    /// Runs when the list changes in the inspector and trims or pads it with nulls so it always
    /// holds exactly ten slots.
    /// </summary>
    private void Debug_KeepLevelPositionsSize()
    {
        if (selectableLevelButtons.Count != MAX_LEVELS_ON_SCREEN)
        {
            //Remove positions
            if (selectableLevelButtons.Count > MAX_LEVELS_ON_SCREEN)
            {
                int currentCount = selectableLevelButtons.Count - 1;

                // Removes from the end backwards, so the indices still to remove stay valid.
                for (int i = currentCount; i > MAX_LEVELS_ON_SCREEN - 1; i--)
                {
                    selectableLevelButtons.RemoveAt(i);
                }
                return;
            }

            //Add positions
            LevelSelectButton emptyPos = null;
            while (selectableLevelButtons.Count < MAX_LEVELS_ON_SCREEN)
            {
                selectableLevelButtons.Add(emptyPos);
            }
            return;
        }
    }
    public void Awake ()
    {
        BackgroundImage = new UnityImage(backgroundImage);
    }

    public void Start ()
    {
        //Audio suscribe to events
        LevelLoaderAudio = new LevelLoaderAudios(this, ServiceLocator.AudioPlayer, ServiceLocator.MenuSettings.MenuAudiosSettings);
    }

    #endregion

    public void ShowPreviousLevels()
    {
        OnShowPreviousLevels();
        ShowLevels(ELevelsToShow.Previous);
    }

    public void ShowNextLevels()
    {
        OnShowNextLevels();
        ShowLevels(ELevelsToShow.Next);
    }

    public void ShowLevels(ELevelsToShow newLevelsToShow)
    {
        //Forget Any Loaded Level Loading Screen
        HideLoadingScreen();

        //Change the values of the min and max displayed levels
        UpdateDisplayedLevels(newLevelsToShow);

        //Decide wether to show or not to show "Previous" and "Next" buttons
        leftButton.gameObject.SetActive(AreTherePreviousLevels);
        rightButton.gameObject.SetActive(AreThereMoreLevels);

        //Now manipulate the buttons on the LevelSelector which hold the levels and fill their values with the default information of the level.
        for (int i = 0; i < MAX_LEVELS_ON_SCREEN; i++)
        {
            int levelNumberToSelect = displayedLevels.min + i;
            SetButtonState(selectableLevelButtons[i], levelNumberToSelect);
        }
    }

    /// <summary>
    /// The checks run in this order: next-release slot, then beyond the limit, then locked, then
    /// playable. With a limit of 7 on a non-final build, level 7 shows as next release and levels 8
    /// to 10 are hidden.
    /// </summary>
    public void SetButtonState(LevelSelectButton button, int levelNumber)
    {
        if (levelNumber == MaxAllowedLevelUnlock && !Singleton<ReleaseManager>.Instance.settings.isFinalRelease)
        {
            button.MarkAsNextRelease();
            return;
        }

        if (levelNumber > MaxAllowedLevelUnlock)
        {
            button.HideButton();
            return;
        }

        LevelToLoadInformation levelInformation = GetLevelInformation(levelNumber);

        // A level above maxClearedLevel still gets its art but is shown locked and cannot be
        // pressed.
        if (levelNumber > maxClearedLevel.LocalValue)
        {
            button.DisableButton(levelInformation);
            return;
        }

        button.Initialize(levelInformation);
    }

    /// <summary>
    /// Level numbers start at 1, so level n is at index n - 1. Returns null when the number is past
    /// the end of the list.
    /// </summary>
    public LevelToLoadInformation GetLevelInformation(int levelNumber)
    {
        if (levelNumber > settings.levelsList.Count)
        {
            return null;
        }

        return settings.levelsList[levelNumber - 1];
    }

    #region Helpers Methods
    private void UpdateDisplayedLevels (ELevelsToShow newLevelsToShow)
    {
        switch (newLevelsToShow)
        {
            case ELevelsToShow.Default: //Initial update
                // The first page always starts at level 1 and is cut short when fewer than ten
                // levels are allowed.
                displayedLevels.min = 1;

                //Specific solution for setting the elements on the screen if the max number of allowed levels is less than the max number of levels per page
                if (MAX_LEVELS_ON_SCREEN > MaxAllowedLevelUnlock)
                {
                    displayedLevels.max = MaxAllowedLevelUnlock;
                }
                else
                {
                    displayedLevels.max = MAX_LEVELS_ON_SCREEN;
                }

                break;

            case ELevelsToShow.Previous:
                // Previous always shifts by a full ten, so max must be a full page end before
                // paging back; min goes from 11 to 1.
                displayedLevels.min -= MAX_LEVELS_ON_SCREEN;
                displayedLevels.max -= MAX_LEVELS_ON_SCREEN;
                break;

            case ELevelsToShow.Next:
                // Next clamps max to the unlock limit. With min 1, max 10 and a limit of 14, the
                // page becomes 11 to 14.
                displayedLevels.min += MAX_LEVELS_ON_SCREEN;

                if (displayedLevels.max + MAX_LEVELS_ON_SCREEN > MaxAllowedLevelUnlock)
                {
                    displayedLevels.max = MaxAllowedLevelUnlock;
                }
                else
                {
                    displayedLevels.max += MAX_LEVELS_ON_SCREEN;
                }

                break;
        }
    }
    #endregion

    #region IMPL ILevelLoaderManager

    public void StartLoadingLevel(string sceneToLoad)
    {
        StartCoroutine(LoadSceneAsync(sceneToLoad));
    }

    private IEnumerator LoadSceneAsync(string sceneToLoad)
    {
        levelThatIsBeingLoaded = SakuraSceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Single);
        // Activation is held back so the scene loads in the background; the player's touch in
        // LevelSelectButton releases it.
        levelThatIsBeingLoaded.allowSceneActivation = false;
        yield return levelThatIsBeingLoaded;
    }
    
    public void ShowLevelLoadingScreen(Sprite spr)
    {
        BackgroundImage.sprite = spr;
        BackgroundImage.color = Color.white;
        BackgroundImage.gameObject.SetActive(true);
    }

    public void ShowBlackBackground()
    {
        // Clears the sprite so only the black color shows.
        BackgroundImage.sprite = null;
        BackgroundImage.color = Color.black;
        BackgroundImage.gameObject.SetActive(true);
    }

    public void HideLoadingScreen()
    {
        BackgroundImage.gameObject.SetActive(false);
    }
    #endregion

    #endregion

    #region Enums
    /// <summary>
    /// Default is the first page, and Previous and Next move by ten; Unspecified leaves the range
    /// unchanged.
    /// </summary>
    [Serializable]
    public enum ELevelsToShow
    {
        Unspecified,
        Default,
        Previous,
        Next,
    }
    #endregion
}
