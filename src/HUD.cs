/*
 * Builds and drives the in-game heads-up display: score, health and ultra bars, the ultra button,
 * combo popups, pausing and the win banner. Awake publishes this object through the static
 * Instance and ServiceLocator. It then wraps child components, found by fixed hierarchy paths
 * under "Bars Bg", in wrapper interfaces, and creates the flashers, score animator and combo pool
 * before calling the base Awake. Gameplay code pushes changes in afterwards. UpdateUltra fills the
 * bar, flashes it each time a threshold in ultraFlashFillVals is passed, and shows the button when
 * the bar is full. Pressing the button hides it, starts the hero's ultra and rewinds the
 * thresholds.
 */
using Sakura;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngineWrapper;

public class HUD : MenuScreen, IHUD
{
    public IUnityTransform Tfm
    {
        get;
        private set;
    }

    public IUnityText ScoreText
    {
        get;
        private set;
    }

    public IUnityImage HpBar
    {
        get;
        private set;
    }

    public IUnityImage UltraBar
    {
        get;
        private set;
    }

    public IUnityButton UltraButton
    {
        get;
        private set;
    }

    public IUnityImage UltraButtonBg
    {
        get;
        private set;
    }

    public IUnityImage ArcadeButton
    {
        get;
        private set;
    }

    public ISpriteFlasher UltraFlasher
    {
        get;
        private set;
    }

    public IObjectPool HudCombosSpawner
    {
        get;
        private set;
    }

    public ISpriteFlasher UltraSectionFlasher
    {
        get;
        private set;
    }

    public IScoreTextAnimator ScoreTextAnim
    {
        get;
        private set;
    }

    public int ComboLevel
    {
        get;
        set;
    }

    public IHudUltra Ultra
    {
        get
        {
            return UltraInstance;
        }
    }

    public bool GamePaused
    {
        get;
        private set;
    }

    public IHudTutorial Tutorial
    {
        get;
        private set;
    }

    public IUnityGameObject YouWinGO
    {
        get;
        private set;
    }

    public float YouWinDuration
    {
        get
        {
            return youWinDuration;
        }
    }

    /// <summary>
    /// Popups still on screen; each new popup hides all listed ones, and despawned popups remove
    /// themselves through HudCombosVanished.
    /// </summary>
    private List<HudCombos> spawnedHudCombos = new List<HudCombos>();

    public static IHUD Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Set by HudUltra's Awake; the Ultra property simply returns it.
    /// </summary>
    public static IHudUltra UltraInstance
    {
        get; set;
    }

    [Header("HUD")]
    public Sprite[] arcadeButtonSprites;
    public Text scoreText;
    public GameObject hudComboPrefab;
    public ObjectSpawner movementHelperCursor;
    public ObjectSpawner movementBackgroundHelperCursor;
    public float ultraFlashInterval = 0.05f;
    public float ultraSectionFlashInterval = 0.3f;
    public float[] ultraFlashFillVals;
    public HudTutorial tutorial;
    public GameObject youWinGO;
    public float youWinDuration = 3f;
    /// <summary>
    /// Index of the arcade sprite currently shown, cycled on each button flash.
    /// </summary>
    private int arcadeButtonI;
    /// <summary>
    /// lastFillValI indexes ultraFlashFillVals, and lastFillVal holds the fill level that must be
    /// exceeded to trigger the next section flash.
    /// </summary>
    private int lastFillValI;
    private float lastFillVal;

    public ObjectSpawner MovementHelperCursor
    {
        get
        {
            return movementHelperCursor;
        }
    }

    public ObjectSpawner MovementBackgroundHelperCursor
    {
        get
        {
            return movementBackgroundHelperCursor;
        }
    }

    protected override void Awake()
    {
        Instance = this;
        ServiceLocator.HUD = this;
        Tfm = new UnityTransform(base.transform);
        // The child paths must match the prefab hierarchy; if Find returns null, the GetComponent
        // call that follows throws.
        Transform tfmBarsBg = Tfm.Find("Bars Bg");
        ScoreText = new UnityText(scoreText);
        HpBar = new UnityImage(tfmBarsBg.Find("HP").GetComponent<Image>());
        UltraBar = new UnityImage(tfmBarsBg.Find("Ultra").GetComponent<Image>());
        UltraBar.fillAmount = 0f;
        UltraButton = new UnityButton(tfmBarsBg.Find("Ultra Button/Ultra Button Bg").GetComponent<Button>());
        UltraButtonBg = new UnityImage(tfmBarsBg.Find("Ultra Button/Ultra Button Bg Img").GetComponent<Image>());
        ArcadeButton = new UnityImage(tfmBarsBg.Find("Ultra Button/Arcade Button").GetComponent<Image>());
        IUnityImage[] imgsToFlash = {
            UltraButtonBg,
            UltraBar
        };
        // The button background and the bar flash together for the full ultra; the section flasher
        // flashes only the bar.
        UltraFlasher = new SpriteFlasher(imgsToFlash, ultraFlashInterval, 9999);
        UltraSectionFlasher = new SpriteFlasher(UltraBar, ultraSectionFlashInterval, 6);
        ScoreTextAnim = new ScoreTextAnimator(ScoreText, this, 0.01f);
        scoreText.text = "0";
        HudCombosSpawner = new ObjectSpawner(hudComboPrefab);
        // ultraFlashFillVals needs at least one entry, or this index throws.
        lastFillVal = ultraFlashFillVals[lastFillValI];
        Tutorial = tutorial;
        YouWinGO = new UnityGameObject(youWinGO);
        base.Awake();
    }

    private void OnDisable()
    {
        ScoreTextAnim.Reset();
    }

    public override void Hide()
    {
        base.Hide();
        YouWinGO.SetActive(false);
    }

    public void UpdateScore(uint newScore)
    {
        ScoreTextAnim.UpdateScore(newScore);
    }

    public void UpdateHp()
    {
        HpBar.fillAmount = Hero.Instance.CurrentHpPercent;
    }

    /// <summary>
    /// With thresholds {0.25, 0.5, 0.75}, a fill going from 0.2 to 0.3 flashes and moves the target
    /// to 0.5. A jump from 0.2 to 0.8 advances only one threshold per call, so the next call
    /// flashes again for 0.5.
    /// </summary>
    public void UpdateUltra()
    {
        UltraBar.fillAmount = Mathf.Clamp(Hero.Instance.UltraPercent, 0f, 1f);
        if (UltraBar.fillAmount > lastFillVal)
        {
            UltraSectionFlasher.StartFlashing(this);
            lastFillValI++;
            if (lastFillValI >= ultraFlashFillVals.Length)
            {
                // Once every threshold has been passed, no fill value can exceed infinity, so
                // section flashes stop until OnUltraButtonPressed rewinds the index.
                lastFillVal = float.PositiveInfinity;
            }
            else
            {
                lastFillVal = ultraFlashFillVals[lastFillValI];
            }
        }
        // This runs on every UpdateUltra call while the bar is full, restarting the sprite index
        // and the flasher each time.
        if (UltraBar.fillAmount >= 1f)
        {
            DisplayUltraButton();
        }
    }

    public void DisplayUltraButton()
    {
        arcadeButtonI = 0;
        ArcadeButton.sprite = arcadeButtonSprites[arcadeButtonI];
        ArcadeButton.enabled = true;
        UltraButton.interactable = true;
        // The section flash is stopped first so it does not overlap the full-ultra flash on the
        // same bar.
        UltraSectionFlasher.ForceEndFlashing();
        UltraFlasher.StartFlashing(this, OnUltraButtonFlashEnd, OnUltraButtonFlash);
    }

    public void HideUltraButton()
    {
        UltraButton.interactable = false;
        UltraFlasher.ForceEndFlashing();
    }

    public void OnUltraButtonFlashEnd()
    {
        UltraButtonBg.enabled = false;
        ArcadeButton.enabled = false;
        UltraBar.enabled = true;
    }

    public void OnUltraButtonFlash()
    {
        arcadeButtonI++;
        // Wraps around: with 3 sprites the index runs 0, 1, 2, 0.
        if (arcadeButtonI >= arcadeButtonSprites.Length)
        {
            arcadeButtonI = 0;
        }
        ArcadeButton.sprite = arcadeButtonSprites[arcadeButtonI];
    }

    public void OnUltraButtonPressed()
    {
        HideUltraButton();
        Hero.Instance.HeroState.PerformUltra();
        // Rewinds the thresholds so the bar refilling after the ultra flashes from the first
        // threshold again.
        lastFillValI = 0;
        lastFillVal = ultraFlashFillVals[lastFillValI];
    }

    public void IncreaseCombos(Vector3 position)
    {
        GameObject comboGO = HudCombosSpawner.Spawn(true, true);
        HudCombos comboText = comboGO.GetComponent<HudCombos>();
        comboText.Increase(position);
        // Hides every earlier popup so only the newest stays up; the hidden ones fade and report
        // back through HudCombosVanished.
        for (int i = 0; i < spawnedHudCombos.Count; i++)
        {
            spawnedHudCombos[i].Hide();
        }
        spawnedHudCombos.Add(comboText);
    }

    public void IncreaseCombos(IEnemy enemy)
    {
        GameObject comboGO = HudCombosSpawner.Spawn(true, true);
        HudCombos comboText = comboGO.GetComponent<HudCombos>();
        comboText.Increase(enemy);
        for (int i = 0; i < spawnedHudCombos.Count; i++)
        {
            spawnedHudCombos[i].Hide();
        }
        spawnedHudCombos.Add(comboText);
    }

    public void HudCombosVanished(IHudCombos hudCombos)
    {
        // The cast gives null for any other IHudCombos implementation, in which case nothing is
        // removed.
        spawnedHudCombos.Remove(hudCombos as HudCombos);
    }

    public void EndCombo()
    {
        // The next popup increments before displaying, so it shows 1.
        ComboLevel = 0;
    }

    public void OnPausePressed()
    {
        PauseGame();
    }

    public void PauseGame()
    {
        GamePaused = true;
        // Hides the HUD by transparency and freezes scaled time; ResumeGame reverses each of these
        // steps.
        CanvGroup.alpha = 0f;
        Time.timeScale = 0f;
        MenuPause.Instance.Show();
        InputManager.Instance.SetInGameplayActive(false);
        LevelInformation.Instance.PauseMusic();
    }

    public void ResumeGame(bool abandoningLevel = false)
    {
        GamePaused = false;
        CanvGroup.alpha = 1f;
        Time.timeScale = 1f;
        MenuPause.Instance.Hide();
        InputManager.Instance.SetInGameplayActive(true);
        if (!abandoningLevel) // If abandoning level, music stops, not pauses
        {
            LevelInformation.Instance.ResumeMusic();
            // Re-registers this screen's back-button handler only when play actually continues.
            InputManager.Instance.SetAndroidBackButtonAction(AndroidBackButtonAction);
        }
    }

    public override void AndroidBackButtonAction()
    {
        PauseGame();
    }

    public void ShowYouWin()
    {
        YouWinGO.SetActive(true);
        ServiceLocator.AudioPlayer.Play(LevelManager.Instance.Settings.OnLevelClearedClip);
        // Invoke calls the method by name after YouWinDuration seconds of scaled time, so the
        // string must match ShowLevelResults and a pause delays it.
        Invoke("ShowLevelResults", YouWinDuration);
    }

    public void ShowLevelResults()
    {
        MenuTransition.Instance.StartTransition(LevelManager.Instance.ShowLevelResults);
    }
}
