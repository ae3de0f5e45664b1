using Sakura;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings that depedending on a particular project can be changed.
/// This involves things such as the number of levels that are in the build, which images will be used to "block"
/// a level or just in general the amount of "slots" to generate for the LevelSelector.
/// </summary>
[System.Serializable]
public class LevelLoaderManagerSettingsSO : CustomScriptableObject
{
    #region Fields And Properties
    #region Visuals

    [Header("Visuals")]
    [Tooltip("Image that will be used to occupy a space after the last playable level.")]
    public Sprite nextReleaseImage;

    [Tooltip("Image that will be used on top of all levels that have yet to be unlocked to be playable.")]
    public Sprite lockedLevelFrame;

    [Tooltip("Minimum amount of time that needs to pass before a valid touch input is accepted in order to skip the backgroundImage and proceed to the level.")]
    public float minimumBackgroundShowTime;

    #endregion

    #region Levels Stuff

    [Header("Levels Information")]
    [ReadOnly]
    public string videoExtension = ".mp4";

    /// <summary>
    /// Information of each level.
    /// </summary>
    /// <remarks>
    /// This list contains all the basic information of all levels in the game. This allows the information to be centralized in one single ScriptableObject and be used anywhere necessary.
    /// </remarks>
    [HideInInspector][SerializeField]
    public List<LevelToLoadInformation> levelsList = new List<LevelToLoadInformation>();
    #endregion
    #endregion

    #region Computed
    /// <summary>
    /// Total levels contained in the list.
    /// </summary>
    public int TotalLevels => levelsList.Count;

    /// <summary>
    /// Verification for the sorting. Done to ensure that adding a level didn't break the level generation. 
    /// </summary>
    /// <remarks>
    /// This is used to verify that when a level was inserted on the list, the levels are still in order.
    /// </remarks>
    public bool Debug_LevelsAreInOrderAndInSequence
    {
        get
        {
            // Checks that each entry at index i - 1 has level number i, and returns true for an
            // empty list.
            for (int i = 1; i <= levelsList.Count; i++)
            {
                //If found a level that does not match the order of the List
                if (levelsList[i - 1].levelNumber != i)
                {
                    return false;
                }
            }
            return true;
        }
    }
    #endregion


}
