/*
 * Scene singleton that runs a level: it keeps the raw score and bonus, reacts to each defeated
 * enemy and handles the end of the level. Awake hooks PrepareToStartLevel onto LevelIsLoaded,
 * which LevelInformation fires through OnLevelLoad. EnemyWasDefeated updates the enemy counters.
 * Unless the hero is mid-ultra, it then moves waves on or refunds spawn budget and spawns the next
 * enemy, adjusting difficulty and item chances on Endless levels. Kills made during an ultra are
 * queued and replayed by one coroutine once it ends. Clearing ends with LevelEndedSequence, which
 * stores progress and best score and saves.
 */
using System.Collections;
using System.Collections.Generic;
using Sakura;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngineWrapper;

public class LevelManager : Singleton<LevelManager>, ILevelManager
{
	#region definitions
	/// <summary>
	/// Holds a kill made during an ultra until it can be replayed.
	/// </summary>
	public class EnemyDefeatedByUltra
	{
		public Enemy defeatedEnemy;
		public SpawnedEnemyBatchInfo container;

		public EnemyDefeatedByUltra(SpawnedEnemyBatchInfo container, Enemy defeatedEnemy)
		{
			this.container = container;
			this.defeatedEnemy = defeatedEnemy;
		}
	}
	#endregion
	#region inspector
	[Header("Pre-Defined Settings")]
    public LevelManagerSettingsSO settings;

	[Header("Runtime Definable")]
	[Tooltip("Template of GraffitiSpawn that will be used to spawn all graffiti items.")]
	public ObjectSpawner graffitiTemplate;

	public ObjectSpawner graffitiMalditoCaca;

	[Tooltip("Number of the highest level where a tutorial was cleared.")]
    public SakuraInt maxCompletedTutorialLevelNumber;
    #endregion

    #region attributes
    private uint _currentLevelRawScore = 0;
    private uint _currentLevelBonus = 0;
    public UnityEvent LevelIsCleared;
    public UnityEvent LevelIsLoaded;
    private SpawnedEnemiesInformation _spawnedEnemiesInfo;
    private GraffitiSpawner _graffitiSpawner;
    private ItemSpawner _itemSpawner;
    /// <summary>
    /// Set while the replay coroutine is waiting, so later ultra kills only join the queue.
    /// </summary>
    bool waitingForUltraFinish = false;
    List<EnemyDefeatedByUltra> _defeatedEnemiesByUltra;

    #endregion

    #region properties

    public uint RealScore
    {
    	get
    	{
    		// With ads at level end the bonus counts: a raw 1200 and bonus 300 give 1500,
    		// otherwise 1200.
    		return this.ShowingAdsAtLevelEnd ? this.LevelScore : this.LevelRawScore;
    	}
    }
    public uint LevelRawScore {
    	get
    	{
    		return _currentLevelRawScore;
    	}
    	set
    	{
    		_currentLevelRawScore = value;
    	}
    }
    public uint LevelBonus {
    	get
    	{
    		return _currentLevelBonus;
    	}
    	set
    	{
    		_currentLevelBonus = value;
    	}
    }
    public uint LevelScore {
    	get
    	{
    		return LevelRawScore + LevelBonus;
    	}
    }
    public SpawnedEnemiesInformation SpawnedEnemiesInfo
    {
    	get
    	{
    		return _spawnedEnemiesInfo;
    	}
    	set
    	{
    		this._spawnedEnemiesInfo = value;
    	}
    }
    public bool IsLevelCleared
    {
    	get
    	{
			return SpawnedEnemiesInfo.IsLevelCleared;
    	}
    }

    public bool ShowingAdsAtLevelEnd
    {
	    get
	    {
		    return Singleton<AdsManager>.Instance.ShowingAds;
	    }
    }

    public GraffitiSpawner GraffitiSpawner
    {
    	get
    	{
    		return _graffitiSpawner;
    	}
    	set
    	{
    		this._graffitiSpawner = value;
    	}
    }

	public ILevelManagerSettingsSO Settings
	{
		get;
		set;
	}

	public ItemSpawner ItemSpawner {
    	get
    	{
    		return _itemSpawner;
    	}
    	set
    	{
    		this._itemSpawner = value;
    	}
    }
    #endregion
    #region methods
    public Vector2 ClampInsideArea(Vector2 toClamp)
    {
    	return Singleton<LevelInformation>.Instance.ClampInsideArea(toClamp);
    }

    public void RandomlySpawnWithinArea(SpawnedEnemyBatchInfo spawnerBatch)
    {
    	GameObject enemyObject = spawnerBatch.Spawner
    		.DelayedSpawn(
    			Singleton<LevelInformation>.Instance.enemySpawnTimeOffset,
    			Singleton<LevelInformation>.Instance.LevelArea.RandomPointWithinFirstValidAreaInList,
    			Quaternion.identity, null, () =>{return Singleton<LevelInformation>.Instance == null;});

		Enemy enemy = enemyObject.GetComponent<Enemy>();
    	enemy.SpawnerBatch = spawnerBatch;

    	this.SpawnedEnemiesInfo.SpawnedEnemies.Add(enemy);
    }

    public void TryToSpawnNextEnemy()
    {
    	SpawnedEnemiesInfo.TryToSpawnNextEnemyFromBatch();
    }

    public void AddScore(uint scoreToAdd)
    {
    	this.LevelRawScore += scoreToAdd;
    	this.UpdateHudScore();
    }

    public void AddBonus(uint bonusToAdd)
    {
    	this.LevelBonus += bonusToAdd;
    	this.UpdateHudScore();
    }

    public void UpdateHudScore()
    {
    	HUD.Instance.UpdateScore(LevelScore);
    }

    public void EnemyWasDefeated(SpawnedEnemyBatchInfo container, Enemy defeatedEnemy, bool ignoreCounters = false)
    {
    	if (!ignoreCounters)
    	{
			SpawnedEnemiesInfo.SpawnedEnemies.Remove(defeatedEnemy);

    		SpawnedEnemiesInfo.DefeatedEnemies++;

	    	// On Endless levels RemainingEnemies is left unchanged.
	    	if (SpawnedEnemiesInfo.ToSpawnInfo.LevelType != EnemySpawnSO.ELevelType.Endless)
	    	{
		    	SpawnedEnemiesInfo.RemainingEnemies--;
	    	}
	    }

    	// During an ultra only the counters above change. The rest waits for the replay, and this
    	// call skips the clear check.
    	if ((Hero.Instance.HeroState.MyState == HeroState.State.PerformingUltra))
    	{
    		_defeatedEnemiesByUltra.Add(new EnemyDefeatedByUltra(container, defeatedEnemy));

    		if (!waitingForUltraFinish)
    		{
	    		waitingForUltraFinish = true;
    			StartCoroutine(WaitForUltraToFinishBeforeSpawning());
    		}
    		return;
    	}
    	else
    	{
    		if (_graffitiSpawner != null)
    		{
		    	_graffitiSpawner.AttemptToSpawn(false);
    		}

		    if (SpawnedEnemiesInfo.ToSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Waves)
		    {
		    	// Wave levels count down the batch's wave clone and pull the next wave once the
		    	// current one is cleared.
		    	container.WaveClone.AmountToSpawn -= 1;
		    	if (SpawnedEnemiesInfo.IsWaveCleared)
		    	{
		    		SpawnedEnemiesInfo.GetNextWave();
		    	}
		    }
		    else
		    {
		    	// Other levels give the defeated batch's spawn cost back to the budget before
		    	// trying the next spawn, so a kill frees room for a new enemy.
		    	SpawnedEnemiesInfo.AvailableSpawnValue += container.BatchClone.SpawnCost;
		    	TryToSpawnNextEnemy();

		    	// Both endless adjustments read DefeatedEnemies, which was already raised above.
		    	if (SpawnedEnemiesInfo.ToSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Endless)
	    		{
	    			SpawnedEnemiesInfo.AttemptToChangeEndlessDifficulty();
	    			this.ItemSpawner.AttemptToChangeItemSpawnChance();
	    		}
		    }
		}
    	// Deferred ultra kills all see the final counters, so their clear is checked once, after
    	// the last of them is replayed.
    	if (!ignoreCounters && IsLevelCleared)
    	{
    		OnLevelCleared();
    	}
    }

	IEnumerator WaitForUltraToFinishBeforeSpawning()
	{
    	// Polls once per frame until the hero leaves the ultra state.
    	while(Hero.Instance.HeroState.MyState == HeroState.State.PerformingUltra)
    	{
    		yield return null;
    	}

    	foreach(EnemyDefeatedByUltra deferredKill in _defeatedEnemiesByUltra)
    	{
    		// Replayed with ignoreCounters true, because the counters were already updated when
    		// each kill happened.
    		this.EnemyWasDefeated(deferredKill.container, deferredKill.defeatedEnemy, true);
    	}
    	if (IsLevelCleared)
    	{
    		OnLevelCleared();
    	}

    	// Clearing the queue and the flag last lets the next ultra start a fresh coroutine.
    	_defeatedEnemiesByUltra.Clear();
    	this.waitingForUltraFinish = false;

		yield return null;
	}

    public void AbandonLevel()
    {
	    Singleton<InputManager>.Instance.SetInGameplayActive(false);
	    HUD.Instance.Hide();
		MenuTransition.Instance.CleanOldScene();

    	if (Tutorial.Instance != null)
    	{
    		Tutorial.Instance.Abandon();
    	}
    }
    

    public void UpdateCurrentBestScore()
    {
        uint realScore = this.RealScore;
		var levelInfo = Singleton<LevelLoaderManager>.Instance.levelLoaded;
		int currentBestScore = levelInfo.bestScoreVariable.SimulatedLocalValue;

		// A higher RealScore overwrites the stored best for the loaded level; an equal score
		// changes nothing.
		if (realScore > currentBestScore){
			Singleton<LevelLoaderManager>.Instance.levelLoaded.bestScoreVariable.SimulatedLocalValue = (int)realScore;
        }
    }

    public virtual void OnLevelCleared()
    {
        this.LevelEndedSequence();

        if (LevelIsCleared != null)
	    {
        	LevelIsCleared.Invoke();
	    }

	    HUD.Instance.ShowYouWin();
    }

    public void LevelEndedSequence()
    {
        Singleton<LevelInformation>.Instance.StopMusic();
        // Unlocks the next level: clearing level 3 with 3 stored raises it to 4, while replaying
        // level 2 leaves it at 4.
        if (Singleton<LevelLoaderManager>.Instance.levelLoaded.levelNumber >= Singleton<LevelLoaderManager>.Instance.maxClearedLevel.LocalValue){
            Singleton<LevelLoaderManager>.Instance.maxClearedLevel.LocalValue = Singleton<LevelLoaderManager>.Instance.levelLoaded.levelNumber + 1;
        }
        this.UpdateCurrentBestScore();

        // Saving last persists the progress and best score just written.
        Singleton<CentralDatabase>.Instance.SaveAllValues();
    }

	public void ShowLevelResults(){
        this.AbandonLevel();
        // Spawner references are dropped before the scene changes to Empty.
        this.ItemSpawner = null;
        this.GraffitiSpawner = null;
        SceneManager.LoadScene("Empty");
        Hero.Instance.GO.SetActive(false);
		MenuLevelResults.Instance.Show();

		// Results animate only once the transition has finished.
		MenuTransition.Instance.EndTransition(() => {

			MenuLevelResults.Instance.AnimateResults();
		});
	}

	public void EndlessLevelEnded()
	{
		// Endless levels grant unlocks from the score and skip LevelIsCleared.
		ServiceLocator.UnlockablesManager.AttemptToUnlockReward(Singleton<LevelLoaderManager>.Instance.levelLoaded.levelNumber, this.RealScore);
		this.LevelEndedSequence();
	    HUD.Instance.ShowYouWin();
	}

    public virtual void OnLevelLoad()
    {
        if (LevelIsLoaded != null)
        {
            this.LevelIsLoaded.Invoke();
        }
    }

    private void PrepareToStartLevel()
    {
        // Scores reset on every load, before the hero and HUD are shown.
        LevelRawScore = 0;
        LevelBonus = 0;

	    Hero.Instance.GO.SetActive(true);
	    Singleton<InputManager>.Instance.SetInGameplayActive(true);
	    HUD.Instance.Show();
	    Hero.Instance.Initialize();

	    Singleton<LevelInformation>.Instance.VerifyMusicPlaying();
    }

    private void Awake()
	{
		// Any LevelIsLoaded invocation, including the one from OnLevelLoad, starts the level
		// through this listener.
		this.LevelIsLoaded.AddListener(() => {
			this.PrepareToStartLevel();
		});

		ServiceLocator.LevelManager = this;
	    _defeatedEnemiesByUltra = new List<EnemyDefeatedByUltra>();

		// Copies the inspector asset into the interface property, which has a public setter.
		this.Settings = settings;
	}
    #endregion
}
