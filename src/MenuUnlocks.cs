/*
 * Menu screen that, on back, starts the shared transition and, once the screen is covered, swaps
 * itself for the endless menu.
 */
using UnityEngine;
using UnityEngine.Events;

public class MenuUnlocks : MenuScreen, IMenuUnlocks
{
    public static IMenuUnlocks Instance { get; private set; }

    protected override void Awake()
    {
        Instance = this;

        base.Awake();
    }

    public void UnlockItem()
    {

    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();

        MenuTransition.Instance.StartTransition(new UnityAction(ShowEndlessMenu));
    }

    /// <summary>
    /// Passed as the transition's covered callback, so the Hide and Show swap happens behind the
    /// cover before EndTransition reveals the result.
    /// </summary>
    public void ShowEndlessMenu()
    {
        Hide();

        MenuEndless.Instance.Show();

        MenuTransition.Instance.EndTransition();
    }
}
