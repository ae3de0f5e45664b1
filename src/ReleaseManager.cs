/*
 * Singleton that forwards the current release's level-unlock cap from its settings asset.
 */
using UnityEngine;
using Sakura;

public class ReleaseManager : Singleton<ReleaseManager>
{
    #region Fields
    [Header("Pre-Defined Settings")]
    public ReleaseManagerSettingsSO settings;
    #endregion

    public int MaxAllowedLevelUnlock
    {
        get {
            return settings.MaxAllowedLevedUnlock;
        }
    }
}
