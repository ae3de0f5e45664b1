/*
 * Screen shown during the hero's ultra move, registered as HUD.UltraInstance. Show blacks out the
 * background, renders on the game camera, plays a side-specific animation, and tints and pauses
 * every spawned enemy. ShowBg turns the background white and restores the enemies.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public class HudUltra : MenuScreen, IHudUltra
{
    public IUnityImage BgImage
    {
        get;
        private set;
    }

    public IUnityImage HeroBannerImage
    {
        get;
        private set;
    }

    public IUnityAnimator Anim
    {
        get;
        private set;
    }

    public Image bgImage;
    public Image heroBannerImage;

    protected override void Awake()
    {
        // Registered here so HUD.Ultra returns this screen once Awake has run.
        HUD.UltraInstance = this;
        base.Awake();
        BgImage = new UnityImage(bgImage);
        HeroBannerImage = new UnityImage(heroBannerImage);
        Anim = new UnityAnimator(GetComponent<Animator>());
    }

    public override void Show()
    {
        base.Show();
        BgImage.color = Color.black;
        Canv.worldCamera = ProCamera2D.Instance.GameCamera;
        CanvGroup.alpha = 1f;
        // A FacingSide of 1 picks "ShowLeft"; any other value picks "ShowRight".
        string showSideTriggerName = (Hero.Instance.FacingSide == 1) ? "ShowLeft" : "ShowRight";
        Anim.SetTrigger(showSideTriggerName);
        Anim.SetTrigger("BgOff");
        foreach (Enemy enemy in LevelManager.Instance.SpawnedEnemiesInfo.SpawnedEnemies)
        {
            enemy.SetTint(Color.gray);
            enemy.Pause();
        }
    }

    public void ShowBg()
    {
        BgImage.color = Color.white;
        Anim.SetTrigger("Bg");
        // Clears the BgOff trigger set in Show in case the animator has not consumed it yet, so it
        // cannot fire later.
        Anim.ResetTrigger("BgOff");
        foreach (Enemy enemy in LevelManager.Instance.SpawnedEnemiesInfo.SpawnedEnemies)
        {
            enemy.RemoveTint();
            enemy.Resume();
        }
    }
}
