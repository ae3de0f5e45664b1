/*
 * Pooled popup that shows the running combo count at a hit position, scaled up with the combo
 * level, and fades out after showTime unless another hit refreshes it. Increase raises the shared
 * HUD ComboLevel and writes it. It then places and scales the popup, cancels any running fade and
 * reschedules Hide. Hide starts the Vanish coroutine, which fades the alpha, ends the combo if
 * this popup was the one most recently increased, and despawns it. Despawning tells the HUD to
 * drop the popup from its list.
 */
using System.Collections;
using Sakura;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public class HudCombos : APooledObject, IHudCombos
{
    public IUnityTransform Tfm
    {
        get;
        private set;
    }

    public IUnityText CounterText
    {
        get;
        private set;
    }

    public CanvasGroup CanvGroup
    {
        get;
        private set;
    }

    public IUnityAnimator Anim
    {
        get;
        private set;
    }

    public Text counterText;
    [Tooltip("The speed the combos hud vanishes with")]
    public float vanishDamp = 3f;
    [Tooltip("The amount of time the combos hud shows before vanishing")]
    public float showTime = 2f;
    [Tooltip("Max and Min scale for combos")]
    [RangedFloat(0.001f, 0.005f)]
    public RangedFloat scaleRange = new RangedFloat(.001f, .005f);
    [Range(0f, 100f)]
    [Tooltip("The limit combo level at which the hud stops growing and remains the max size")]
    public int comboLevelGrowLimit = 50;
    private bool vanishing;
    private Coroutine vanish;
    private Vector3 scale = Vector3.one;
    /// <summary>
    /// Shared by all popups, so only the most recently increased one ends the combo when it fades.
    /// </summary>
    private static HudCombos lastShown;

    private void Awake()
    {
        Tfm = new UnityTransform(base.transform);
        CounterText = new UnityText(counterText);
        Anim = new UnityAnimator(GetComponent<Animator>());
        CanvGroup = GetComponent<CanvasGroup>();
        CanvGroup.alpha = 0f;
        CounterText.text = "0";
    }

    public override void OnSpawn()
    {
        // Clears any Hide still pending from this object's previous use in the pool.
        CancelInvoke();
    }

    public override void OnDespawn()
    {
        HUD.Instance.HudCombosVanished(this);
        vanishing = false;
    }

    public void Increase(Vector3 popupPosition)
    {
        lastShown = this;
        HUD.Instance.ComboLevel++;
        CounterText.text = HUD.Instance.ComboLevel.ToString();
        CanvGroup.alpha = 1f;
        Anim.SetTrigger("Show");
        Tfm.position = popupPosition;
        // With comboLevelGrowLimit 50 and level 10, the ratio is 0.2, giving a scale of 0.001 +
        // 0.2 × 0.004 = 0.0018. Lerp clamps the ratio, so levels of 50 or more stay at 0.005.
        float growRatio = (float)HUD.Instance.ComboLevel / (float)comboLevelGrowLimit;
        float uniformScale = Mathf.Lerp(scaleRange.min, scaleRange.max, growRatio);
        scale.x = uniformScale;
        scale.y = uniformScale;
        scale.z = -1f;
        Tfm.localScale = scale;
        // A fade already in progress is stopped, so the popup stays shown for the new hit.
        if (vanishing)
        {
            StopCoroutine(vanish);
            vanishing = false;
        }
        // Cancelling first keeps at most one pending Hide, so the showTime countdown restarts on
        // each hit.
        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    public void Increase(IEnemy enemy)
    {
        lastShown = this;
        HUD.Instance.ComboLevel++;
        CounterText.text = HUD.Instance.ComboLevel.ToString();
        CanvGroup.alpha = 1f;
        Anim.SetTrigger("Show");

        // Position changes on screenspace
        Vector3 pos = enemy.VulnerableZone.bounds.center;
        // Anchors the popup above the enemy's vulnerable zone; if that point is above the top of
        // the screen, the bottom edge is used instead.
        pos.y = enemy.VulnerableZone.bounds.max.y;
        float ySSpace = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(pos).y;
        if(ySSpace > Screen.height)
        {
            pos.y = enemy.VulnerableZone.bounds.min.y;
        }
        Tfm.position = pos;
        
        float growRatio = (float)HUD.Instance.ComboLevel / (float)comboLevelGrowLimit;
        float uniformScale = Mathf.Lerp(scaleRange.min, scaleRange.max, growRatio);
        this.scale.x = uniformScale;
        this.scale.y = uniformScale;
        this.scale.z = -1f;
        Tfm.localScale = this.scale;
        if (vanishing)
        {
            StopCoroutine(vanish);
            vanishing = false;
        }
        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        // The guard avoids stacking a second fade and avoids starting a coroutine on an inactive
        // object.
        if (!vanishing && gameObject.activeSelf)
        {
            vanish = StartCoroutine(Vanish());
        }
    }

    public IEnumerator Vanish()
    {
        vanishing = true;
        Vector3 pos = Tfm.position;
        pos.z = 0f;
        Tfm.position = pos;
        // Exponential fade: with vanishDamp 3 and 0.016s frames, alpha is multiplied by about
        // 0.952 per frame, reaching 0.02 from 1 in roughly 80 frames.
        while (CanvGroup.alpha > 0.02f)
        {
            CanvGroup.alpha = Mathf.Lerp(CanvGroup.alpha, 0f, Time.deltaTime * vanishDamp);
            yield return Wait.EndOfFrame;
        }
        CanvGroup.alpha = 0f;
        // Older popups hidden by a newer hit fade without resetting ComboLevel; only the latest
        // one does.
        if (lastShown == this)
        {
            HUD.Instance.EndCombo();
        }
        Despawn();
        yield return null;
    }
}
