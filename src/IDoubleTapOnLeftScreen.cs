/*
 * Declares a Lean Touch double-tap reader: highest finger count, last tap position, origin and
 * direction, a success flag, settings, an enable switch, callback registration taking a Vector2
 * and Clean.
 */
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public interface IDoubleTapOnLeftScreen
{
    int HighestFingerCount { get; }
    DoubleTapOnLeftScreen.OnDoubleTapEvent OnDoubleTap { get; }
    Vector2 PositionOfLastDoubleTap { get; }
    TapSettingsSO Settings { get; set; }
    bool TappedSelectedAmountOfTimes { get; }
    Vector2 DoubleTapOrigin { get; }
    Vector2 DoubleTapDirection { get; }
    bool Enabled { get; set; }

    void RegisterOnDoubleTapCallback(UnityAction<Vector2> Callback);
    void Clean();
}
