using Sakura;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;
using UnityEngine.Events;

public class MenuTransition : MenuScreen, IMenuTransition
{
    #region Fields
    public static IMenuTransition Instance { get; private set; }
    public UnityAction OnScreenCovered { get; private set; }
    public UnityAction OnScreenShown { get; private set; }
    public bool OnTransition { get; private set; }
    public IUnityAnimator Anim { get; set; }
    #endregion
    protected override void Awake()
    {
        Instance = this;
        base.Awake();
        Anim = new UnityAnimator(GetComponent<Animator>());
    }

    public void StartTransition(UnityAction OnScreenCoveredCallback = null)
    {
        // The transition screen must be visible before its animation runs, or the cover would play
        // on a hidden object.
        Show();

        OnTransition = true;

        // The Start trigger is set and any pending End trigger is cleared, so a stale End cannot
        // skip the covering animation.
        Anim.SetTrigger("Start");
        Anim.ResetTrigger("End");

        // Only one covered callback is kept; starting a new transition replaces the previous one.
        OnScreenCovered = OnScreenCoveredCallback;

        // The Android back button is cleared while the screen is covered, so a back press cannot
        // start another menu change mid-transition.
        InputManager.Instance.SetAndroidBackButtonAction(null);
    }

    /// <summary>
    /// This is triggered via the animation event on the end of the Start animation
    /// </summary>
    public void ScreenCovered()
    {
        if (OnScreenCovered != null)
        {
            OnScreenCovered();
        }
    }

    public void EndTransition(UnityAction OnScreenShownCallback = null)
    {
        // The shown callback is stored before the End trigger so the animation event at the end
        // can find it.
        OnScreenShown = OnScreenShownCallback;

        Anim.SetTrigger("End");
    }

    /// <summary>
    /// This is triggered via the animation event on the end of the End animation
    /// </summary>
    public void ScreenShown()
    {
        // Hiding happens before the callback, so the callback may start a new transition without
        // it being hidden afterwards.
        Hide();

        OnTransition = false;

        if (OnScreenShown != null)
        {
            OnScreenShown();
        }
    }

    public void CleanOldScene()
    {
        // drain any existing ultra
        Hero.Instance.FillUltra(-Hero.Instance.UltraPercent);
        HUD.Instance.OnUltraButtonFlashEnd();

        // end combo
        HUD.Instance.EndCombo();

        // An ultra in progress is ended and cleaned so it does not carry over into the next scene.
        if (Hero.Instance.HeroState.MyState == HeroState.State.PerformingUltra)
        {
            Hero.Instance.HeroState.EndUltra();
            Hero.Instance.HeroState.CleanUltra();
        }

        // lose weapon, if any
        Hero.Instance.LoseWeapon();
    }
}
