/*
 * Central input singleton that gathers the four required touch components for movement, dodge,
 * combo and charged attack, and turns them on or off together. Awake runs Init, which fetches the
 * components and starts with gameplay input off. A skill button press with a positive ActionTimer
 * disables every skill button, and Update counts the timer down and re-enables them once it
 * reaches zero. Update also runs the registered back callback whenever Escape is pressed.
 */
using System;
using Lean.Touch;
using Sakura;
using UnityEngine;
using UnityEngine.Assertions;

[RequireComponent(typeof(DragOnLeftScreen))]
[RequireComponent(typeof(DoubleTapOnLeftScreen))]
[RequireComponent(typeof(TapOnRightScreen))]
[RequireComponent(typeof(TapHoldOnRightScreen))]
public class InputManager : Singleton<InputManager>, IInputManager
{
    [ReadOnly]
    [SerializeField]
    private DragOnLeftScreen _movementManager;

    [ReadOnly]
    [SerializeField]
    private DoubleTapOnLeftScreen _dodgeManager;

    [ReadOnly]
    [SerializeField]
    private TapOnRightScreen _comboManager;

    [ReadOnly]
    [SerializeField]
    private TapHoldOnRightScreen _chargedAttackManager;

    /// <summary>
    /// Seconds left before skill buttons are usable again; at zero or less CanUseUIAction is true.
    /// </summary>
    protected float uiActionTimer;
    /// <summary>
    /// False while buttons are disabled by a running timer, so Update re-enables them once rather
    /// than on every frame.
    /// </summary>
    protected bool activatedButtons;


    public IDragOnLeftScreen MovementManager => _movementManager;

    public IDoubleTapOnLeftScreen DodgeManager => _dodgeManager;

    public ITapOnRightScreen ComboManager => _comboManager;

    public ITapHoldOnRightScreen ChargedAttackManager => _chargedAttackManager;

    public bool CanUseUIAction => uiActionTimer <= 0f;

    /// <summary>
    /// Delegates to the combo component, whose check counts fingers on either side of the screen.
    /// </summary>
    public bool IsScreenBeingTouched =>
        _comboManager.AnySideOfScreenIsBeingTapped();

    public bool InActiveGameplay { get; private set; }

    public Action OnAndroidBackPressed { get; private set; }

    /// <summary>
    /// A positive ActionTimer makes every UIButtonSkill in the scene non-interactable until Update
    /// has counted it down; the timer is stored whether or not it is positive.
    /// </summary>
    public virtual void UIButtonWasPressed(IUIButtonSkillSettingsSO information)
    {
        if (information.ActionTimer > 0f)
        {
            var skillButtons = FindObjectsOfType<UIButtonSkill>();
            foreach (var skillButton in skillButtons)
            {
                skillButton.ThisButton.interactable = false;
            }

            activatedButtons = false;
        }

        // E.g. ActionTimer 2 disables the buttons and stores 2; -1 stores -1 and leaves the
        // buttons as they are.
        uiActionTimer = information.ActionTimer;
    }

    public void SetInGameplayActive(bool active)
    {
        InActiveGameplay = active;
        MovementManager.Enabled = active;
        DodgeManager.Enabled = active;
        ComboManager.Enabled = active;
        ChargedAttackManager.Enabled = active;
    }

    public void SetAndroidBackButtonAction(Action Callback)
    {
        OnAndroidBackPressed = Callback;
    }

    protected void Init()
    {
        _movementManager = GetComponent<DragOnLeftScreen>();
        _dodgeManager = GetComponent<DoubleTapOnLeftScreen>();
        _comboManager = GetComponent<TapOnRightScreen>();
        _chargedAttackManager = GetComponent<TapHoldOnRightScreen>();

        uiActionTimer = 0f;
        activatedButtons = true;

        //By default, we don't want any InputManager action to be activated.
        //since we are at a Login/Menu screen
        SetInGameplayActive(false);
    }

    public void Awake()
    {
        Init();
    }

    private void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape.
        var gotAndroidBack = Input.GetKeyDown(KeyCode.Escape);
        if (gotAndroidBack && OnAndroidBackPressed != null)
        {
            OnAndroidBackPressed();
        }

        // Once the skill's action time has passed, the skill buttons are usable again.
        if (uiActionTimer > 0f)
        {
            uiActionTimer -= Time.deltaTime;
        }
        else if (!activatedButtons)
        {
            activatedButtons = true;
            foreach (var skillButton in FindObjectsOfType<UIButtonSkill>())
            {
                skillButton.ThisButton.interactable = true;
            }
        }
    }
}
