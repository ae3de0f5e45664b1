/*
 * Holds per-release configuration as an asset: a map from release number to the highest unlockable
 * level, loading tips, and unlockable missions, each filtered by currentRelease. Tips are filtered
 * lazily and cached. The mission list is rebuilt on every read of
 * CurrentReleaseUnlockableMissions, so the per-level and remaining-mission queries always use the
 * present currentRelease. The remaining-mission queries also drop missions whose clear reward is
 * already unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using Sakura;
using Rotorz.Extras.Collections;

/// <summary>
/// A closed, non-generic subclass of the int-to-int ordered dictionary, marked serializable and
/// linked by attribute to the editable entry type declared below.
/// </summary>
[System.Serializable]
[EditableEntry(typeof(EditableOrderedDictionary_Int_Int))]
public sealed class OrderedDictionary_Int_Int : Rotorz.Extras.Collections.OrderedDictionary<int, int> { }
public sealed class EditableOrderedDictionary_Int_Int
    : EditableEntry<OrderedDictionary_Int_Int> { }

[System.Serializable]
public class ReleaseManagerSettingsSO : CustomScriptableObject
{
    #region Fields
    /// <summary>
    /// Release numbers start at 1; this value is the key into _maxAllowedLevels and the threshold
    /// for filtering tips and missions.
    /// </summary>
    [HideInNormalInspector]
    public int currentRelease = 1;

    [Tooltip("Determines if the current release is the last one there will be.\n\nThis flag is used for things such as the \"more levels coming soon\" banners.")]
    [HideInNormalInspector]
    public bool isFinalRelease;

    [Header("Release Number (Left) - Max Unlockable Level (Right) Relationship")]
    [Tooltip("Relationship between the current release number (starting from 1) and the max level that can be allowed (starting from 1, and inclusive).\n\n" +
        "i.e. A max allowed level of 4 will mean that on a given release up to 4 levels can be played (1 through 4).")]
    [Space(10)]
    [SerializeField]
    private OrderedDictionary_Int_Int _maxAllowedLevels;

    [SerializeField]
    private List<LoadingSceneTip> _tipsPool;
    [SerializeField]
    private List<LoadingSceneTip> _possibleReleaseTips;

    [HideInInspector]
    [SerializeField]
    private List<UnlockableMission> _unlockableMissions;
    /// <summary>
    /// Not serialized; SetCurrentReleaseMissions replaces it each time the missions property is
    /// read.
    /// </summary>
    private List<UnlockableMission> _currentReleaseMissions; 
    #endregion

    public int MaxAllowedLevedUnlock
    {
        get
        {
            // Falls back to 1 when the current release has no entry: for example, release 3 with
            // keys {1, 2} allows only level 1.
            int levelId = 0;
            if (_maxAllowedLevels.TryGetValue(currentRelease, out levelId))
                return levelId;

            return 1;
        }
    }
    public string RandomTip
    {
        get
        {
            // Built on first read while the list is null; after that, the cached tips stay in use
            // until InitializePossibleTips is called again, even if currentRelease changes.
            if (_possibleReleaseTips == null)
                InitializePossibleTips();

            // The int overload of Random.Range excludes the maximum, so the index runs from 0 to
            // Count - 1; an empty filtered list makes the indexing throw.
            int randomTipIndex = Random.Range(0, _possibleReleaseTips.Count);
            return _possibleReleaseTips[randomTipIndex].tip;
        }
    }

    public List<UnlockableMission> CurrentReleaseUnlockableMissions
    {
        get
        {
            SetCurrentReleaseMissions();
            return _currentReleaseMissions;
        }
    }
    public List<UnlockableMission> RemainingReleaseMissionsToComplete
    {
        get
        {
            // Each read rebuilds the release-filtered list first.
            List<UnlockableMission> allMissions = CurrentReleaseUnlockableMissions;
            List<UnlockableMission> remainingMissions = new List<UnlockableMission>();
            for (int i = 0; i < allMissions.Count; i++)
            {
                UnlockableMission checkMission = allMissions[i];
                // A mission counts as remaining while its clear reward's unlocked flag reads
                // false.
                if (!checkMission.clearReward.unlocked.SimulatedLocalValue)
                    remainingMissions.Add(checkMission);
            }

            return remainingMissions;
        }
    }

    public void InitializePossibleTips()
    {
        List<LoadingSceneTip> newTips = new List<LoadingSceneTip>();
        foreach (var t in _tipsPool)
        {
            // The threshold is inclusive: a tip with neededRelease 2 appears from release 2
            // onward.
            if (t.neededRelease <= currentRelease)
                newTips.Add(t);
        }

        _possibleReleaseTips = newTips;
    }

    public void SetCurrentReleaseMissions()
    {
        List<UnlockableMission> releaseMissions = new List<UnlockableMission>();
        for (int i = 0; i < _unlockableMissions.Count; i++)
        {
            UnlockableMission mission = _unlockableMissions[i];
            // Same inclusive rule as tips: missions with minimumRelease 1 appear in every release
            // from 1 onward.
            if (mission.minimumRelease <= currentRelease)
                releaseMissions.Add(mission);
        }

        _currentReleaseMissions = releaseMissions;
    }

    public List<UnlockableMission> AllReleaseMissionsForLevel(int levelNumber)
    {
        // Starts from the release-filtered set, so missions for this level that need a later
        // release are left out.
        List<UnlockableMission> releaseMissions = CurrentReleaseUnlockableMissions;
        List<UnlockableMission> missionsForLevel = new List<UnlockableMission>();
        for (int i = 0; i < releaseMissions.Count; i++)
        {
            UnlockableMission mission = releaseMissions[i];
            if (mission.levelNumber == levelNumber)
                missionsForLevel.Add(mission);
        }

        return missionsForLevel;
    }
    public List<UnlockableMission> RemainingReleaseMissionsForLevel(int levelNumber)
    {
        // Chains the level filter with the unlocked check: for example, three level-2 missions
        // with one reward unlocked yield two.
        List<UnlockableMission> releaseMissionsForLevel = AllReleaseMissionsForLevel(levelNumber);
        List<UnlockableMission> remainingMissionsForLevel = new List<UnlockableMission>();
        for (int i = 0; i < releaseMissionsForLevel.Count; i++)
        {
            UnlockableMission mission = releaseMissionsForLevel[i];
            if (!mission.clearReward.unlocked.SimulatedLocalValue)
                remainingMissionsForLevel.Add(mission);
        }

        return remainingMissionsForLevel;
    }
}
