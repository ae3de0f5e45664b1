/*
 * Shows a yes/no prompt and runs the caller's matching callback when the player answers. Ask
 * stores both callbacks before showing the screen. Each button hides the screen first and then
 * invokes its callback, which may be null.
 */
using Sakura;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuConfirmation : MenuScreen, IMenuConfirmation
{
    #region Fields And Properties
    public Action YesAction { get; private set; }
    public Action NoAction { get; private set; }

    public static IMenuConfirmation Instance { get; private set; }
    #endregion

    #region Methods
    #region Unity
    protected override void Awake()
    {
        Instance = this;
        base.Awake();
    }
    #endregion

    #region IMPL IMenuConfirmation
    public void Ask(Action YesAction, Action NoAction)
    {
        this.YesAction = YesAction;
        this.NoAction = NoAction;
        Show();
    }
    #endregion

    #region ButtonsEvents
    public void OnYesPressed()
    {
        // Hiding before invoking means a callback that calls Ask again leaves the prompt open
        // rather than closed.
        Hide();
        YesAction?.Invoke();
    }

    public void OnNoPressed()
    {
        Hide();
        NoAction?.Invoke();
    }
    #endregion
    #endregion
}
