/*
 * Counts tap streaks on the left part of the screen by polling Lean Touch every frame, and fires
 * onDoubleTap with a direction once enough taps land in quick succession. Update drives
 * UpdateValues, which counts the held left-side fingers and advances a shared age timer. Each
 * change from some fingers to none counts as one tap, however many fingers were down. On reaching
 * the settings asset's required count, it invokes the listeners, starts a cooldown coroutine that
 * blocks all counting for triggeredActionLength seconds, and resets the streak through Clean.
 * Disabling stops the cooldown and clears its blocking flag.
 */
using Lean.Touch;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sakura;
using UnityEngine.Events;

public class DoubleTapOnLeftScreen : CustomMonoBehaviour, IDoubleTapOnLeftScreen
{
    [System.Serializable]
    public class OnDoubleTapEvent : UnityEvent<Vector2> { }

    [Tooltip("Settings asset that determines the double tap settings to use, such as cooldown.")]
    [Header("Settings")]
    public TapSettingsSO settings;

    [ReadOnly]
    [Header("Results")]
    [Tooltip("Determines if the action corresponding to the double tap is currently taking place.\n\nIt will be the case if double tap was made and doubleTapTimer is yet to be over.")]
    public bool tappedSelectedAmountOfTimes;

    [Tooltip("Highest amount of fingers that were used while multi-tapping the last valid streak.")]
    [ReadOnly] public int highestFingerCount;
    [ReadOnly] public Vector2 positionOfLastDoubleTap;

    #region Private Variables

    private int _leftScreenMultiTapCount;
    /// <summary>
    /// Seconds since the latest press began; it is reset only when fingers appear after a frame
    /// with none.
    /// </summary>
    private float _age;
    /// <summary>
    /// Left-side finger count from the previous frame, used to detect the press and release edges.
    /// </summary>
    private int _lastFingerCount;

    private Vector2 _doubleTapOrigin; // Assumes forward orientation.

    #endregion

    #region Properties

    public TapSettingsSO Settings { get { return settings; } set { settings = value; } }

    public bool TappedSelectedAmountOfTimes => tappedSelectedAmountOfTimes;

    public int HighestFingerCount => highestFingerCount;

    public Vector2 PositionOfLastDoubleTap => positionOfLastDoubleTap;

    public OnDoubleTapEvent OnDoubleTap => onDoubleTap;

    public Vector2 DoubleTapOrigin => _doubleTapOrigin;

    public Vector2 DoubleTapDirection => (PositionOfLastDoubleTap - DoubleTapOrigin).normalized;
    public bool Enabled { get { return enabled; }  set { enabled = value; }}
    #endregion

    public OnDoubleTapEvent onDoubleTap = new OnDoubleTapEvent();

    protected virtual void Awake()
    {
        // Centre of the left half of the screen: on a 1920x1080 screen this is (480, 540), and a
        // touch at (480, 840) gives DoubleTapDirection (0, 1).
        _doubleTapOrigin = new Vector2(Screen.width / 4f, Screen.height / 2f);
    }

    protected virtual void OnEnable()
    {
        // Starts every enable with an empty streak so counts from before a disable are not carried
        // over.
        Clean();
    }

    protected virtual void OnDisable()
    {
        // Stopping the cooldown coroutine skips the line that clears its flag, so the flag is
        // cleared here instead.
        StopAllCoroutines();

        tappedSelectedAmountOfTimes = false;
    }

    protected virtual void Update()
    {
        UpdateValues();
    }
    
    private void UpdateValues()
    {
        // While the cooldown runs nothing is counted and _lastFingerCount is not updated; Clean
        // already zeroed it when the action fired.
        if (tappedSelectedAmountOfTimes) return;

        List<LeanFinger> fingers = LeanTouch.GetFingers(settings.ignoreGuiFingers, 0);
        int fingerCount = GetValidFingerCount(fingers);
        
        if (fingerCount > 0)
        {
            if (_lastFingerCount == 0)
            {
                _age = 0.0f;
                highestFingerCount = fingerCount;
            }
            else if (fingerCount > highestFingerCount)
            {
                highestFingerCount = fingerCount;
            }
        }
        
        _age += Time.deltaTime;

        // Worked streak with maxTimeBetweenTaps 0.3: press at 0s, release at 0.1s gives tap 1.
        // Press at 0.25s (age 0.25) resets age to 0, and release at 0.35s gives tap 2, which fires
        // when requiredTapCount is 2.
        if (_age <= settings.maxTimeBetweenTaps)
        {
            //If the user is currently tapping on the left (with a specific amount of fingers) and stopped doing so, prepare to trigger action.
            if (fingerCount == 0 && _lastFingerCount > 0)
            {
                _leftScreenMultiTapCount++;
                
                if (_leftScreenMultiTapCount >= settings.requiredTapCount)
                {
                    // Listeners receive the unit vector from _doubleTapOrigin to the last
                    // left-side touch, not the touch position itself.
                    OnDoubleTap.Invoke(DoubleTapDirection);
                    StartCoroutine(BeginDoubleTapCooldown());
                    Clean();
                    // Returning here skips the _lastFingerCount assignment, so it stays at the
                    // zero that Clean just set.
                    return;
                }
            }
        }
        else //Time for a valid double tap gesture exceeded.
        {
            // Holding fingers past the window also ends up here on every frame, because age is not
            // reset while fingers stay down. The release then counts no tap.
            Clean();
        }

        _lastFingerCount = fingerCount;
    }

    public void Clean()
    {
        _age = 0.0f;
        _leftScreenMultiTapCount = 0;
        highestFingerCount = 0;
        _lastFingerCount = 0;
    }

    #region Coroutines

    /// <summary>
    /// Runs in scaled time, so the countdown does not advance while Time.timeScale is zero.
    /// </summary>
    IEnumerator BeginDoubleTapCooldown()
    {
        tappedSelectedAmountOfTimes = true;

        float timer = settings.triggeredActionLength;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }

        tappedSelectedAmountOfTimes = false;
    }

    #endregion

    #region Utility

    /// <summary>
    /// Counts fingers that are not in the Up state and that TouchInformation.IsWithinDesignatedSide
    /// accepts for the Left area. The loop runs backwards, so positionOfLastDoubleTap ends at the
    /// qualifying finger with the lowest index.
    /// </summary>
    private int GetValidFingerCount(List<LeanFinger> fingers)
    {
        int leftFingerValidAmount = 0;

        for (int i = fingers.Count - 1; i >= 0; i--)
        {
            if (!fingers[i].Up && TouchInformation.IsWithinDesignatedSide(fingers[i], TouchInformation.InitialScreenArea.Left))
            {
                leftFingerValidAmount++;
                positionOfLastDoubleTap = fingers[i].ScreenPosition;
            }
        }

        return leftFingerValidAmount;
    }

    #endregion
    
    
    public void RegisterOnDoubleTapCallback(UnityAction<Vector2> Callback)
    {
        OnDoubleTap.AddListener(Callback);
    }

}
