/*
 * Holds the per-level data the level select works from: the scene and intro video to load, the
 * button and loading-screen images, the best-score variable, and the endless-only leaderboard IDs
 * and title texts. Entries live in the settings list, where an entry's position is read as
 * levelNumber minus one. AreFieldsFilled decides whether a button may start loading the level.
 */
using Sakura;
using System;
using UnityEngine;

/// <summary>
/// Contains information about a level to be loaded, such as which scene and video to load, which visuals to show and some general information specific to different variants of levels.
/// </summary>
[System.Serializable]
public class LevelToLoadInformation : CollapsableListItem
{
    #region Fields And Properties
    #region Level Information
    [Tooltip("Name of the scene that contains the scene to load, for a scene to be selectable it first needs to be active in the build settings.")]
    [SceneName(true)]
    public string sceneToLoad;

    /// <summary>
    /// The intro plays unless this is empty or "None", with the settings' video extension appended.
    /// AreFieldsFilled rejects an empty value, so a loadable level with no video uses "None".
    /// </summary>
    [Tooltip("Name of the video contained in StreamingAssets that will be loaded when the level is loaded for the first time.")]
    public string videoToLoad;

    [Tooltip("Image that will be used around the level button in the form o a frame.")]
    public Sprite outlineImage;

    [Tooltip("Image that will be used as the background texture for the button that will load the level.")]
    public Sprite backgroundImage;

    [Tooltip("Image that will be displayed after the video (if the video has yet to be seen) or before loading a level.")]
    public Sprite loadingScreen;

    /// <summary>
    /// A score shows on the level button only when this value is above zero.
    /// </summary>
    [Tooltip("Stores the best score done in the level")]
    public SakuraIntSO bestScoreVariable;

    /// <summary>
    /// Endless levels show no number on their button. Each cleared endless level before a normal
    /// one lowers that level's shown number, so level 8 with two cleared endless levels before it
    /// reads 6. An endless level opens the endless screen unless the caller skips it.
    /// </summary>
    [Tooltip("Flag that determines when level is EndlessChange or not, this allows for the level to be skipped when attempting to see if it has been cleared or not.")]
    public bool isEndless;

    [Tooltip("ID of the leaderboard that corresponds to the endless level for the ANDROID platform.")]
    public string androidLeaderBoardId;

    [Tooltip("ID of the leaderboard that corresponds to the endless level for the iOS platform.")]
    public string iOsLeaderBoardId;

    [Tooltip("Name that is wished to give to the endless. It can be as generic as \"Endless I\" if it is so desired.")]
    public string endlessName;

    [Tooltip("Tagline that will be shown below the endlessName, it serves as a funny short description of what is to come in the endless level.")]
    public string endlessTagline;

    /// <summary>
    /// The default of -1 fails AreFieldsFilled, which needs a value above zero, so an unset entry
    /// cannot be loaded. The value is also compared with the seen and cleared level counters.
    /// </summary>
    [Tooltip("Identifier of the level to load. Starting from 1.")]
    public int levelNumber = -1;
    #endregion
    #endregion

    #region Computed
    /// <summary>
    /// Verification of fields to ensure when access it will not be empty.
    /// </summary>
    public bool AreFieldsFilled => levelNumber > 0 && !sceneToLoad.Equals(string.Empty) && !videoToLoad.Equals(string.Empty) && outlineImage != null && backgroundImage != null;
    #endregion
}
