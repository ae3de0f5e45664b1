/*
 * Spawns graffiti on a level from a weighted list of settings, up to the sum of the entries'
 * amountOfSelections, and ticks every spawned graffiti each frame. Spawns come from
 * AttemptToSpawn, where enemy-spawn progress or a random roll decides, and from a coroutine that
 * tries every randomSpawnAttemptTimer seconds. SpawnOne places a pooled graffiti in a random area
 * it fits, sizes its trigger and starts a dust cloud and a graffitiing enemy. StopDustCloud later
 * reveals the graffiti and removes both. The spawner also records which graffiti the hero is
 * painting, which GraffitiSpawn reads to allow one overwrite at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sakura;
using SollaVik.Audio;
using UnityEngineWrapper;

public class GraffitiSpawner : CustomMonoBehaviour
{
    #region Constants
    /// <summary>
    /// Seconds the spawn cloud plays before the graffiti is shown.
    /// </summary>
    private const float GRAFFITI_CLOUD_LENGTH = 0.75f;
    /// <summary>
    /// Enemy progress the timed coroutine needs before its progress check can force a spawn.
    /// </summary>
    private const float REQUIRED_INITIAL_PROGRESS_TO_SPAWN = 0.2f;

    /// <summary>
    /// Timeline in StopDustCloud: wait 1 s, play the cloud for 0.75 s, show the graffiti, then wait
    /// 1.5 s more before the enemy despawns, about 3.25 s in all.
    /// </summary>
    private const float GRAFFITIING_ENEMY_PREPARATION_TIME = 1f;
    private const float GRAFFITIING_ENEMY_EXIT_TIME = 1.5f;
    private const float GRAFFITI_ENEMY_Y_OFFSET = -0.5f;
    #endregion

    #region Variables
    #region Pre-Defined Settings

    [Header("Pre-Defined Settings")]
    [Tooltip("Areas where graffiti can be spawned.")]
    public CompoundArea2D spawnableGraffitiAreas;

    [SerializeField] private AudioClipSO _graffitingSE;

    [Space(10.0f)]
    [Header("Pre-Defined Settings : Spawnable Graffiti Settings")]
    public WeightedGraffitiSettingsSOList spawnableGraffiti;
    
    [Space(10.0f)]
    [ReadOnly]
    [Header("Runtime Definable")]
    public GraffitiSpawn graffitiHeroIsPainting;
    [ReadOnly]
    public List<GraffitiSpawn> spawnedGraffiti;

    [Range(0.0f, 1.0f)]
    [Tooltip("Randomchance that when randomSpawnAttemptTimer seconds have passed a graffiti will be spawned.")]
    public float randomGraffitiSpawnChance = 0.2f;
    [Tooltip("Time that has to pass before it is attempted to spawn a GraffitiSpawn with a randomGraffitiSpawnChance chance.")]
    public float randomSpawnAttemptTimer = 5.0f;

    #endregion

    #region BackupVal
    /// <summary>
    /// Cached from ProgressSpawnRatio in Awake, so later changes to the list do not change it.
    /// </summary>
    float _progressSpawnRatio;
    /// <summary>
    /// WaitForSeconds objects built once in Awake and reused by the coroutines, so
    /// randomSpawnAttemptTimer is read only then.
    /// </summary>
    WaitForSeconds _randomSpawnAttempWfs;
    WaitForSeconds _graffitiEnemyPreparationTimeWfs;
    WaitForSeconds _graffitiEnemyExitTimeWfs;
    /// <summary>
    /// Cap on spawns, summed in Awake before any draw lowers the entries' counts.
    /// </summary>
    int _totalAmountOfGraffitiToSpawn;
    #endregion
    #endregion

    #region Properties
    /// <summary>
    /// Progress step per graffiti: with 3 entries it is 1 / 4 = 0.25, and the next spawn by
    /// progress needs progress of at least 0.25 times the number already spawned.
    /// </summary>
    private float ProgressSpawnRatio
    {
        get
        {
            return 1.0f / (spawnableGraffiti.list.Count + 1);
        }
    }
    int TotalAmountOfGraffitiToSpawn
    {
        get
        {
            int total = 0;
            foreach(WeightedGraffitiSettingsSO graffItem  in spawnableGraffiti.list)
            {
                total += graffItem.amountOfSelections;
            }

            return total;
        }
    }
    /// <summary>
    /// Nothing in this class removes from spawnedGraffiti, so the count only rises toward the cap.
    /// </summary>
    bool AreThereStillGraffitiToSpawn
    {
        get
        {
            return spawnedGraffiti.Count < _totalAmountOfGraffitiToSpawn;
        }
    }
    #endregion
    #region Methods
    #region Spawn Methods
    public void SpawnOne()
    {
        RectangleArea2D validArea = null;

        GameObject graffitiSpawn = LevelManager.Instance.graffitiTemplate.Spawn(Vector3.zero, Quaternion.identity, transform, false);
        GraffitiSpawn graffitiInfoComp = graffitiSpawn.GetComponent<GraffitiSpawn>();
        // Each read of GetRandomItem is a draw that lowers the chosen entry's count. Information
        // must be set before LateInitialization reads it.
        graffitiInfoComp.information = spawnableGraffiti.GetRandomItem;
        graffitiInfoComp.LateInitialization();

        // Counted toward the cap at once, and Update starts its countdown even while it is still
        // hidden behind the cloud.
        spawnedGraffiti.Add(graffitiInfoComp);

        Vector3 spawnPosition = spawnableGraffitiAreas.GetRandomPointWithinValidAreasThatFits(graffitiInfoComp.graffitiImage.rectTransform.sizeDelta, out validArea);
        // Needs to be done manually for UI/Canvas GameObjects
        graffitiSpawn.transform.position = spawnPosition;

        SetInteractableArea(graffitiInfoComp, validArea);

        //Spawn graffitingEnemy
        GameObject graffitiCloudGO = VFXsManager.Instance.vfxSpawner.Spawn(graffitiSpawn.transform.position, Quaternion.identity, null, true);
        VFX graffitiCloud = graffitiCloudGO.GetComponent<VFX>();
        // The enemy sits at the graffiti position shifted by GRAFFITI_ENEMY_Y_OFFSET on y.
        APooledObject graffitingEnemy = LevelManager.Instance.graffitiMalditoCaca.Spawn(graffitiSpawn.transform.position.GetOffsettedValue(y: GRAFFITI_ENEMY_Y_OFFSET),
            Quaternion.identity, null, true).GetComponent<APooledObject>();

        StartCoroutine(StopDustCloud(graffitiCloud, graffitiSpawn, graffitingEnemy));
    }

    /// <summary>
    /// Plays the spawn sequence for one graffiti, with the timing given on the constants.
    /// </summary>
    IEnumerator StopDustCloud(VFX graffitiCloud, GameObject toEnable, APooledObject graffitiEnemy)
    {
        yield return _graffitiEnemyPreparationTimeWfs;
        graffitiCloud.Play(VFX.Effect.GraffitiCloud, VFX.OrdingInLayer.Background);
        // The audio player can return null, so every use of the sound is checked.
        IUnityAudioSource sprayingSE = ServiceLocator.AudioPlayer.Play(LevelManager.Instance.settings.graffitiSpawnSE, true);

        float graffitiCloudLength = GRAFFITI_CLOUD_LENGTH;
        bool previousPauseState = false;
        while (graffitiCloudLength > 0f)
        {
            graffitiCloudLength -= Time.deltaTime;
            // Pause and Play are called only when the pause state changes.
            if (HUD.Instance.GamePaused && !previousPauseState)
            {
                previousPauseState = true;
                if (sprayingSE != null)
                {
                    sprayingSE.Pause();
                }
            }
            else if (!HUD.Instance.GamePaused && previousPauseState)
            {
                previousPauseState = false;
                if (sprayingSE != null)
                {
                    sprayingSE.Play();
                }
            }
            yield return null;
        }
        // The graffiti is revealed only once the cloud has run its full length.
        toEnable.SetActive(true);
        graffitiCloud.EndVFX();
        if (sprayingSE != null)
        {
            sprayingSE.Stop();
        }
        graffitiCloud.GetComponent<APooledObject>().Despawn();

        yield return _graffitiEnemyExitTimeWfs;
        graffitiEnemy.Despawn();
    }
    /// <summary>
    /// Sets the trigger's width to 1.5 times the graffiti image's width and leaves the height
    /// unchanged. The container area is not used.
    /// </summary>
    public void SetInteractableArea(GraffitiSpawn spawn, RectangleArea2D containerArea)
    {
        // With a 100-wide image the trigger becomes 150 wide.
        float multiplier = 1.5f;
        spawn.interactableArea.size = new Vector2(spawn.graffitiImage.rectTransform.sizeDelta.x * multiplier, spawn.interactableArea.size.y);
    }
    #endregion

    #region Unity Methods
    void Update()
    {
        if (spawnedGraffiti.Count <= 0)
        {
            return;
        }

        // Every spawned graffiti is ticked, including permanent ones, which return at once inside
        // UpdateArea.
        foreach (GraffitiSpawn graff in spawnedGraffiti)
        {
            graff.UpdateArea();
        }
    }
    public void GraffitiBeingPainted(GraffitiSpawn beingPainted, IUnityAudioSource sprayingSE)
    {
        // Set before the coroutine starts, so further DrawOverGraffiti calls return early until
        // AttemptToGraffiti clears it.
        graffitiHeroIsPainting = beingPainted;
        GameObject dustCloud = VFXsManager.Instance.vfxSpawner.Spawn(beingPainted.gameObject.transform.position, Quaternion.identity, null, true);
        VFX vfx = dustCloud.GetComponent<VFX>();
        vfx.Play(VFX.Effect.GraffitiCloud, VFX.OrdingInLayer.Background);
        // Started on the spawner, so the coroutine runs under this component rather than the
        // graffiti. AttemptToGraffiti ends the cloud.
        StartCoroutine(beingPainted.AttemptToGraffiti(vfx, sprayingSE));
    }
    private void Start()
    {
        // Register this spawner with the LevelManager
        LevelManager.Instance.GraffitiSpawner = this;
        // The coroutine waits one frame before its first attempt.
        StartCoroutine(RandomlyAttemptToSpawnGraffiti());
    }
    void Awake()
    {
        // Both values are cached before any draw, so the cap reflects the configured counts.
        _progressSpawnRatio = ProgressSpawnRatio;
        _totalAmountOfGraffitiToSpawn = TotalAmountOfGraffitiToSpawn;

        spawnedGraffiti = new List<GraffitiSpawn>();
        _randomSpawnAttempWfs = new WaitForSeconds(randomSpawnAttemptTimer);
        _graffitiEnemyPreparationTimeWfs = new WaitForSeconds(GRAFFITIING_ENEMY_PREPARATION_TIME);
        _graffitiEnemyExitTimeWfs = new WaitForSeconds(GRAFFITIING_ENEMY_EXIT_TIME);
    }

    #endregion
    /// <summary>
    /// Mean of each entry's MaxImageSize. On an empty list the sums are 0 and the division gives
    /// NaN.
    /// </summary>
    public Vector2 AverageGraffitiSize
    {
        get
        {
            float averageX = 0.0f;
            float averageY = 0.0f;

            foreach (WeightedGraffitiSettingsSO item in spawnableGraffiti.list)
            {
                averageX += item.item.MaxImageSize.x;
                averageY += item.item.MaxImageSize.y;
            }
            averageX /= spawnableGraffiti.list.Count;
            averageY /= spawnableGraffiti.list.Count;

            return new Vector2(averageX, averageY);
        }
    }

    public void AttemptToSpawn(bool isSpawnCertain = false)
    {
        // Returns once the cap is reached, which also ends the recursion below.
        if (!AreThereStillGraffitiToSpawn)
        {
            return;
        }

        // Progress-based spawn. With ratio 0.25 and 2 spawned the threshold is 0.5, and with none
        // spawned it is 0. After a spawn it calls itself, so progress 0.6 with 2 spawned spawns a
        // third. The next call's threshold of 0.75 then fails, and that call falls through to the
        // random roll.
        if (LevelManager.Instance.SpawnedEnemiesInfo.Progress >= _progressSpawnRatio * spawnedGraffiti.Count)
        {
            SpawnOne();
            AttemptToSpawn();
            return;
        }

        // Otherwise spawns on a roll against the level's on-kill chance, or always when
        // isSpawnCertain is set, so AttemptToSpawn(true) spawns at least once while under the cap.
        if (UnityEngine.Random.Range(0f, 1f) < LevelInformation.Instance.GraffitiSpawnChanceOnKill || isSpawnCertain)
        {
            SpawnOne();
        }
    }

    IEnumerator RandomlyAttemptToSpawnGraffiti()
    {
        yield return null;
        while (AreThereStillGraffitiToSpawn)
        {
            yield return _randomSpawnAttempWfs;
            // No timed spawns while a tutorial instance exists.
            if (Tutorial.Instance == null)
            {
                // Spawns on the random chance, or when progress is above 0.2 and has reached the
                // next step. Either way AttemptToSpawn(true) is certain to spawn.
                if (UnityEngine.Random.Range(0f, 1f) < randomGraffitiSpawnChance || (LevelManager.Instance.SpawnedEnemiesInfo.Progress > REQUIRED_INITIAL_PROGRESS_TO_SPAWN
                                                                                        && LevelManager.Instance.SpawnedEnemiesInfo.Progress >= _progressSpawnRatio * spawnedGraffiti.Count))
                {
                    AttemptToSpawn(true);
                }
            }
        }
        yield return null;
    }
    #endregion
}
