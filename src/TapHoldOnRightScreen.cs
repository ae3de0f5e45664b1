/*
 * Detects a press held on the right half of the screen, raising a start event once the hold passes
 * minTapHoldTime and an end event once it reaches maxTapHoldTime. While enabled it listens to
 * LeanTouch finger events, adds each frame's delta time to a timer, and resets everything when a
 * finger lifts.
 */
using Lean.Touch;
using Sakura;
using UnityEngine;
using UnityEngine.Events;

public class TapHoldOnRightScreen : MonoBehaviour, ITapHoldOnRightScreen
{
    [Header("Settings")]
    public TouchHoldSettingsSO settings;

    [Header("Results")]

    [ReadOnly]
    public bool tapHoldHasStarted;

    [ReadOnly]
    public bool tapHoldHasFinished;

    [ReadOnly]
    [Tooltip("Amount of time the right side of the scren has been held down.")]
    public float heldDownTimer;

    private UnityEvent OnHoldStart = new UnityEvent();
    private UnityEvent OnHoldEnd = new UnityEvent();

    public TouchHoldSettingsSO Settings
    {
        get => settings;
        set => settings = value;
    }

    public bool TapHoldHasStarted => tapHoldHasStarted;

    public bool TapHoldHasFinished => tapHoldHasFinished;

    public float HeldDownTimer => heldDownTimer;

    public bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    private void FingerSet(LeanFinger finger)
    {
        if (!TouchInformation.IsWithinDesignatedSide(finger,
            TouchInformation.InitialScreenArea.Right))
        {
            return;
        }

        if (settings.ignoreGuiFingers && finger.StartedOverGui)
        {
            return;
        }

        // The timer grows once per finger-set call, so with two fingers on the right side it
        // advances twice per frame.
        heldDownTimer += Time.deltaTime;

        // Starting also requires the finger to have begun on the right, so a drag that crosses
        // over from the left adds time but never starts a hold.
        if (!tapHoldHasStarted && heldDownTimer >= settings.minTapHoldTime && TouchInformation.IsWithinDesignatedSide(finger.StartScreenPosition, TouchInformation.InitialScreenArea.Right))
        {
            tapHoldHasStarted = true;
            OnHoldStart.Invoke();
        }

        // A maxTapHoldTime of zero or less (default -1) turns the end event off; otherwise it
        // fires once per hold.
        if (!(settings.maxTapHoldTime > 0) || !(heldDownTimer >= settings.maxTapHoldTime) ||
            tapHoldHasFinished) return;

        tapHoldHasFinished = true;
        OnHoldEnd.Invoke();
    }

    private void FingerUp(LeanFinger finger)
    {
        // Any lifted finger resets the hold, including one on the left side.
        Clean();
    }

    public void Clean()
    {
        heldDownTimer = 0f;
        tapHoldHasStarted = false;
        tapHoldHasFinished = false;
    }

    public void RegisterOnHoldStartCallback(UnityAction Callback)
    {
        OnHoldStart.AddListener(Callback);
    }

    public void RegisterOnHoldEndCallback(UnityAction Callback)
    {
        OnHoldEnd.AddListener(Callback);
    }

    protected virtual void OnEnable()
    {
        LeanTouch.OnFingerSet += FingerSet;
        LeanTouch.OnFingerUp += FingerUp;
        Clean();
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerSet -= FingerSet;
        LeanTouch.OnFingerUp -= FingerUp;
    }
}
