using Sakura;
using Sakura.Core;
using System;

public class MenuGameOver : MenuScreen, IMenuGameOver
{
    #region Fields And Properties
    public event Action OnShowGameOver = () => { };
    #region Helpers
    private bool toReloadLevel = false;
    private bool toLoadMainMenu = false;
    #endregion
    #endregion

    #region IMPL IMenuGameOver
    public static IMenuGameOver Instance { get; private set; }
    public IMenuGameOverAudios GameOverAudios { get; set; }
    #endregion

    #region Methods
    #region Unity
    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }

    /// <summary>
    /// Interstitial callbacks only set flags, and the actual work runs here in Update on the main
    /// thread.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (toReloadLevel)
        {
            ReloadLevel();
        }
        else if(toLoadMainMenu)
        {
            LoadMainMenu();
        }
    }
    #endregion

    //Retry button events
    public void OnRetryPressed()
    {
        MenuTransition.Instance.StartTransition(RetryButtonTryInterstitial);
    }

    public void RetryButtonTryInterstitial()
    {
        bool successShow = Singleton<AdsManager>.Instance.TryShowInterstitial(ScheduleReloadLevel);

        //If for whatever reason it was not successfully shown, hard-load the level again
        if (!successShow)
        {
            // Reloads at once when no ad is shown; otherwise the ad's close callback schedules the
            // reload.
            ReloadLevel();
        }
    }

    public void ScheduleReloadLevel()
    {
        toReloadLevel = true;
    }

    public void ReloadLevel()
    {
        toReloadLevel = false;
        Hide();

        //IMPORTANT: Store the last level loaded before wiping out the data on the Level Manager. It is obviously stored on file but there are places that can edit the value.
        LevelToLoadInformation currentLevelLoaded = Singleton<LevelLoaderManager>.Instance.levelLoaded;
        Singleton<LevelManager>.Instance.AbandonLevel();

        //Set the LevelSelector to the information and do necessary internal activity as if the button had beend clicked (normal or endless)
        MenuLevelSelect.Instance.Show();
        Singleton<LevelLoaderManager>.Instance.selectableLevelButtons[0].Initialize(currentLevelLoaded);
        // forceSkipVideo sends a normal level straight to the loading screen, so its intro video is
        // not shown again; an endless level goes to its endless screen.
        Singleton<LevelLoaderManager>.Instance.selectableLevelButtons[0].LoadLevelSequence(true);

        //Turn the dang screen off
        SakuraSceneManager.LoadScene("Empty");
    }

    //Quit button events
    public void OnQuitPressed()
    {
        MenuTransition.Instance.StartTransition(QuitButtonTryInterstitial);
        MenuTransition.Instance.CleanOldScene();
    }

    public void QuitButtonTryInterstitial()
    {
        bool successShow = Singleton<AdsManager>.Instance.TryShowInterstitial(ScheduleLoadMainMenu);

        //If for whatever reason it was not successfully shown, load the main menu directly
        if (!successShow)
        {
            LoadMainMenu();
        }
    }

    public void ScheduleLoadMainMenu()
    {
        toLoadMainMenu = true;
    }

    public void LoadMainMenu()
    {
        toLoadMainMenu = false;
        Hide();
        HUD.Instance.ResumeGame(true);

        Singleton<LevelManager>.Instance.AbandonLevel();
        SakuraSceneManager.LoadScene("Empty");
        MenuMainMenu.Instance.Show();
        MenuTransition.Instance.EndTransition(null);
    }

    public override void Show()
    {
        base.Show();
        //Stop playing level music
        Singleton<LevelInformation>.Instance.StopMusic();

        // Created on first show only, so the sounds subscribe once.
        if (GameOverAudios == null)
        {
            GameOverAudios = new MenuGameOverAudios(this, ServiceLocator.AudioPlayer, ServiceLocator.LevelManager.Settings);
        }

        //Menu Game Over specific subscription
        OnShowGameOver();
    }
    #endregion
}
