using UnityEngine;
using Sakura;

/// <summary>
/// Scriptable object featuring values that control how double taps for specific actions work.
/// </summary>
[System.Serializable]
public class TapSettingsSO : CustomScriptableObject
{
    [Tooltip("Amount of time in seconds the action triggered by the selected amount of taps should last for.")]
    public float triggeredActionLength;

    /// <summary>
    /// Measured from the press that starts a streak; exceeding it discards the streak.
    /// </summary>
    [Tooltip("Threshold of time between taps to continue count to reach requiredTapCount.")]
    public float maxTimeBetweenTaps;

    [Tooltip("Should the tap settings ignore fingers that started over a piece of GUI?")]
    public bool ignoreGuiFingers = true;

    /// <summary>
    /// Counted as releases of any valid left-side finger, not of one specific finger.
    /// </summary>
    [Tooltip("How many times must the same finger tap before a given action gets called? (0 = every time)")]
    public int requiredTapCount = 2;

}
