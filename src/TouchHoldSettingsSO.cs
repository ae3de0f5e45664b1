/*
 * Thresholds for the right-side hold input; a maxTapHoldTime of zero or below turns the hold-end
 * event off.
 */
using Sakura;
using UnityEngine;

public class TouchHoldSettingsSO : CustomScriptableObject
{
    public float minTapHoldTime;

    public float maxTapHoldTime = -1;

    [Tooltip("Should the double tap settgins ignore fingers that started over a piece of GUI?")]
    public bool ignoreGuiFingers = true;
}
