/*
 * Listens for Lean Touch finger taps while enabled and hands a tap to the inherited Select only if
 * it passes three filters in order: the GUI filter, the exact tap-count filter and the
 * repeat-interval filter.
 */
using UnityEngine;
using Lean.Touch;

public class DoubleTap : LeanSelect
{
    [Tooltip("How many times must this finger tap before OnFingerTap gets called? (0 = every time)")]
    public int requiredTapCount;

    [Tooltip("How many times repeating must this finger tap before OnFingerTap gets called? (e.g. 2 = 2, 4, 6, 8, etc) (0 = every time)")]
    public int requiredTapInterval;

    [Tooltip("Ignore fingers with StartedOverGui?")]
    public bool ignoreGuiFingers = true;

    public TouchInformation.InitialScreenArea areaToCheck;
    public int validAreaTaps;

    protected virtual void OnEnable()
    {
        LeanTouch.OnFingerTap += FingerTap;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerTap -= FingerTap;
    }

    void FingerTap(LeanFinger finger)
    {
        if (ignoreGuiFingers == true && finger.StartedOverGui == true)
        {
            return;
        }
        
        // Zero turns this check off. Otherwise only the exact count passes: with 2, the second tap
        // is selected but the fourth is not.
        if (requiredTapCount > 0 && finger.TapCount != requiredTapCount)
        {
            return;
        }

        // Zero turns this check off. Otherwise every multiple passes: with 2, tap counts 2, 4 and
        // 6 pass and 3 fails.
        if (requiredTapInterval > 0 && finger.TapCount % requiredTapInterval != 0)
        {
            return;
        }

        Select(finger);
    }
}
