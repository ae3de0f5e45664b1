using Sakura;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class that contains values used to check data while the game is ongoing.
///
/// This is a so-far unsaveable object and will have its default values set on per game-execution basis.
///
/// In other words: Dynamic variables for the game to use, but not yet meant to go in a save file.
/// </summary>
[Serializable]
public class GameSettingsManager : Singleton<GameSettingsManager>
{
    #region Initialization Settings

    /// <summary>
    /// Object that contains some values that should always be set on application 'start'.
    /// </summary>
    [Header( "Initialization Settings" )]
    public InitializationSettings initializationSettings;


    #endregion

    #region Audio Settings

    /// <summary>
    /// Object that contains all of the audio-related values.
    /// </summary>
    [Header( "Audio Settings" )]
    public AudioSettings audioSettings;

    #endregion Audio Settings

    #region Save File Settings

    /// <summary>
    /// Object that contains all the save file system related values.
    /// </summary>
    [Header( "Save File Settings" )]
    public SaveFileSettings saveFileSettings;

    #endregion Save File Settings

    #region Video Settings

    /// <summary>
    /// Object that contains all the audio-visual related values.
    /// </summary>
    [Header( "Video Settings" )]
    public VideoSettings videoSettings;

    #endregion Video Settings

    #region Functions

    /// <summary>
    /// Function that prepares the settings of the settings manager for pre and post-game functionalities.
    /// 
    /// Pre-Game: Initializes certain contents and checks for appropriate settings.
    /// Post-Game: Clears data of global values for future execution.
    /// </summary>
    public void PrepareAndCheck()
    {
        #region Initialization Settings

        // Each settings object has its runtime values initialized before its checks run.
        // CheckEverything is marked Conditional("DEBUG_MASTER"), so those calls are removed from
        // builds that do not define that symbol, while InitializeRuntimeValues always runs.
        initializationSettings.InitializeRuntimeValues();
        initializationSettings.CheckEverything();

        #endregion

        #region Audio Settings

        audioSettings.InitializeRuntimeValues();
        audioSettings.CheckEverything();

        #endregion

        #region Save File Settings

        saveFileSettings.InitializeRuntimeValues();
        saveFileSettings.CheckEverything();

        #endregion

        #region Video Settings

        videoSettings.InitializeRuntimeValues();
        videoSettings.CheckEverything();

        #endregion

        return;
    }

    /// <summary>
    /// Unity calls Start once per enabled instance, before its first frame update, so the
    /// preparation runs once.
    /// </summary>
    public void Start()
    {
        PrepareAndCheck();
    }

    #endregion
}
