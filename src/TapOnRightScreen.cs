/*
 * Turns taps on the right half of the screen into a combo chain. Update polls LeanTouch each
 * frame, counts fingers on the right side, and treats a frame where that count falls to zero as a
 * tap. A tap within maxTimeBetweenTaps advances currentChain and picks the next ComboChainElement
 * from the weapon or unarmed settings; further steps stay locked until NextChainBecomeAvailable is
 * called, with one tap buffered meanwhile. When the window passes, Clean resets the chain and
 * raises the combo-end event.
 */
using System;
using System.Collections.Generic;
using Lean.Touch;
using Sakura;
using UnityEngine;
using UnityEngine.Events;

public class TapOnRightScreen : MonoBehaviour, ITapOnRightScreen
{
    [Header("Settings")]
    [Tooltip("Settings asset that determines the double tap settings to use, such as cooldown.")]
    public TapSettingsSO tapSettings;

    [Tooltip("Asset containing all of the information regarding the possible combos and the information on each ComboChainElement that conforms it.")]
    public ComboSettingsSO comboSettings;

	[Tooltip("Determines combo settings when using a weapon.")]
	public ComboSettingsSO comboWeaponSettings;

    [ReadOnly]
    [Header("Results")]
    [Tooltip("Holds the value of the current chain value that is taking place.")]
    public int currentChain;

    [ReadOnly]
    [Tooltip("Remaining time the current chain action should take to finish.\n\n" +
             "This value is to avoid spamming from breaking animations.")]
    public float currentActionCountdownTimer;

    [ReadOnly]
    [Tooltip("Holds the values of the current chain value that is taking place.")]
    public ComboChainElement currentComboValues;

    [ReadOnly]
    [Tooltip("Highest amount of fingers that were used while multi-tapping the last valid streak.")]
    public int highestFingerCount;

    [ReadOnly]
    [Tooltip("Self explanatory, position of the screen in which the last valid tap on the right side of the screen was made.")]
    public Vector3 positionOfLastTap;

    /// <summary>
    /// Set to minus the step's ActionTime when a step starts, so the maxTimeBetweenTaps window
    /// counts from the end of that step's animation.
    /// </summary>
    private float _age;
    private int _lastFingerCount;
    private bool autoTapToNextChain;
    /// <summary>
    /// Cleared when a step starts; another step can begin only after NextChainBecomeAvailable sets
    /// it again.
    /// </summary>
    private bool nextChainAvailable = true;

    private UnityEvent OnComboChainIncrease = new UnityEvent();
    private UnityEvent OnComboEnd = new UnityEvent();

    public bool OnATappingChain => currentChain > 0;

    /// <summary>
    /// E.g. with 3 elements, chains 1, 2, 3, 4 map to indexes 0, 1, 2, 0; valid only while
    /// currentChain is at least 1 and the list is non-empty.
    /// </summary>
    public int ComboIndexOfCurrentChain => (currentChain - 1) % CurrentComboSettings.comboChainValues.Count;

    //The time in seconds left for the current combo chain to break
    public float TimeRemainingUntilChainBreaks =>
        tapSettings.maxTimeBetweenTaps - _age;

    public ComboSettingsSO CurrentComboSettings
	{
		get
		{
			// Chosen on every read, so switching weapon mid-chain changes which list later steps
			// come from.
			return Hero.Instance.UsingWeapon ? comboWeaponSettings : comboSettings;
		}
	}

    public TapSettingsSO TapSettings
    {
        get => tapSettings;
        set => tapSettings = value;
    }

    public ComboSettingsSO ComboSettings
    {
        get => comboSettings;
        set => comboSettings = value;
    }

	public ComboSettingsSO ComboWeaponSettings
	{
		get => comboWeaponSettings;
		set => comboWeaponSettings = value;
	}

	public int CurrentChain => currentChain;

    public float CurrentActionCountdownTimer => currentActionCountdownTimer;

    public ComboChainElement CurrentComboValues => currentComboValues;

    public int HighestFingerCount => highestFingerCount;

    public Vector3 PositionOfLastTap => positionOfLastTap;

    public bool Enabled
    {
        get => enabled;
        set => enabled = value;
    }

    /// <summary>
    /// Clean raises OnComboEnd on each enable, including the first.
    /// </summary>
    protected virtual void OnEnable()
    {
        Clean();
    }

    protected virtual void OnDisable()
    {
        StopAllCoroutines();
    }

    protected virtual void Update()
    {
        UpdateValues();
    }

    public void RegisterOnComboChainIncreaseCallback(UnityAction Action)
    {
        OnComboChainIncrease.AddListener(Action);
    }

    public void RegisterOnComboEndCallback(UnityAction Action)
    {
        OnComboEnd.AddListener(Action);
    }

    private void UpdateValues()
    {
        var fingers = LeanTouch.GetFingers(tapSettings.ignoreGuiFingers, 0);
        var fingerCount = GetValidFingerCount(fingers);
        if (fingerCount > 0)
        {
            // The first finger down outside a chain restarts the timer and the finger count for
            // the new streak.
            if (_lastFingerCount == 0 && !OnATappingChain)
            {
                _age = 0;
                highestFingerCount = fingerCount;
            }
            else if (fingerCount > highestFingerCount)
            {
                highestFingerCount = fingerCount;
            }
        }
        
        currentActionCountdownTimer -= Time.deltaTime;
        _age += Time.deltaTime;

        if (_age <= tapSettings.maxTimeBetweenTaps)
        {
            // A tap is registered on the frame the right-side finger count falls to zero, that is,
            // on release.
            var tapByInput = fingerCount == 0 && _lastFingerCount > 0;
            // A tap made while the next step is locked is buffered, but only while currentChain is
            // below the list count, so the last step of a list cannot buffer another.
            if (CanSetAutoTapToNextChain(tapByInput))
            {
                autoTapToNextChain = true;
            }

            if ((tapByInput || autoTapToNextChain) && nextChainAvailable)
            {
                currentChain += 1;
                // With an empty list the counter still rises but no step starts and nothing is
                // locked.
                if (CurrentComboSettings.comboChainValues.Count > 0)
                {
                    currentComboValues = CurrentComboSettings.comboChainValues[ComboIndexOfCurrentChain];
                    // E.g. ActionTime 0.5 and maxTimeBetweenTaps 0.4: _age starts at -0.5 and the
                    // chain breaks once it passes 0.4, 0.9 s after the step started.
                    _age = -currentComboValues.ActionTime;
                    currentActionCountdownTimer = currentComboValues.ActionTime;
                    nextChainAvailable = false;
                    autoTapToNextChain = false;
                    OnComboChainIncrease.Invoke();
                }
            }
        }
        else if (OnATappingChain)
        {
            // The window has passed while a chain is running, so the chain resets; outside a chain
            // nothing happens here.
            Clean();
        }
        
        // Stored after the checks so the next frame can detect the release.
        _lastFingerCount = fingerCount;
    }

    public bool CanSetAutoTapToNextChain(bool tapByInput)
    {
        return tapByInput && !nextChainAvailable && currentChain < CurrentComboSettings.comboChainValues.Count;
    }

    public void Clean()
    {
        currentChain = 0;
        highestFingerCount = 0;
        nextChainAvailable = true;
        autoTapToNextChain = false;

        OnComboEnd.Invoke();
    }

    private int GetValidFingerCount(List<LeanFinger> fingers)
    {
        var count = 0;

	    for (int i = fingers.Count - 1; i >= 0; i--)
	    {
		    var finger = fingers[i];
		    // Lifted fingers are skipped; since the loop runs backwards, positionOfLastTap ends as
		    // the lowest-index finger counted.
		    if (finger.Up) continue;
		    if (!TouchInformation.IsWithinDesignatedSide(finger,
			    TouchInformation.InitialScreenArea.Right)) continue;
		    count += 1;
		    positionOfLastTap = finger.ScreenPosition;
	    }

	    return count;
    }

    public bool AnySideOfScreenIsBeingTapped()
    {
        // Unlike GetValidFingerCount, this ignores screen side.
        var fingers = LeanTouch.GetFingers(tapSettings.ignoreGuiFingers, 0);

	    for (int i = fingers.Count - 1; i >= 0; i--)
	    {
		    var finger = fingers[i];
		    if (finger.Up) continue;
		    return true;
	    }

	    return false;
    }

    public void NextChainBecomeAvailable()
    {
        nextChainAvailable = true;
    }
}
