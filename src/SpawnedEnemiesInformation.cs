/*
 * Keeps the spawn bookkeeping for one level, built from an EnemySpawnSO whose LevelType selects
 * one of three modes. Waves levels wrap every wave batch up front and spawn a whole wave at once
 * through GetNextWave. TotalToSpawn and Endless levels spawn by weighted random pick, limited by
 * MaxAllowedEnemies and a spawn-value budget. Endless levels also raise that limit and budget at
 * kill thresholds. The constructor registers the instance on LevelManager.Instance, and
 * DefeatedEnemies, RemainingEnemies and SpawnedEnemies, read by Progress and IsLevelCleared, have
 * public setters.
 */
using System;
using System.Collections.Generic;
using Sakura;
using UnityEngine;

[Serializable]
public class SpawnedEnemiesInformation : CustomBaseClass
{
    #region Fields/Properties

    /// <summary>
    /// Stays -1 unless CreateFirstEnemies runs for a Waves level.
    /// </summary>
    private int _currentWave = -1;
    private readonly EnemySpawnSO _toSpawnInfo;

    private int _maxAllowedEnemies;
    private int _remainingEnemiesUntilMaxEnemiesReached;
    private List<EndlessChange> _endlessProgressionSettings;

    public SpawnedEnemiesInformation(EnemySpawnSO toSpawnInfo, bool createFirstEnemies = true)
    {
        LevelManager.Instance.SpawnedEnemiesInfo = this;

        _toSpawnInfo = toSpawnInfo;
        Initialize(createFirstEnemies);
    }

    public EnemySpawnSO ToSpawnInfo => _toSpawnInfo;

    public int CollectiveSpawnChanceOfSpawnableEnemies
    {
        get
        {
            var collectiveSpawnWeights = 0;

            var stillSpawnableEnemyBatches = StillSpawnableEnemyBatches;
            foreach (var spawnable in stillSpawnableEnemyBatches)
            {
                // Each batch weighs SpawnChance times what it still has to spawn: chances 2 and 1
                // with 3 and 4 left give 6 + 4 = 10.
                collectiveSpawnWeights += spawnable.BatchClone.SpawnChance * spawnable.BatchClone.AmountToSpawn;
            }

            return collectiveSpawnWeights;
        }
    }

    public List<SpawnedEnemyBatchInfo> StillSpawnableEnemyBatches
    {
        get
        {
            // Built fresh on every read, in EnemiesToSpawn order.
            var leftover = new List<SpawnedEnemyBatchInfo>();
            foreach (var spawnable in EnemiesToSpawn)
            {
                if (spawnable.BatchClone.CanBeSpawned)
                    leftover.Add(spawnable);
            }

            return leftover;
        }
    }

    public List<SpawnedEnemyBatchInfo> EnemiesToSpawn { get; set; }

    public List<SpawnedEnemyBatchInfo> CurrentWave { get; set; }

    public int RemainingEnemies { get; set; }

    public int DefeatedEnemies { get; set; }

    public List<Enemy> SpawnedEnemies { get; set; }

    public float AvailableSpawnValue { get; set; }

    /// <summary>
    /// Waves: InitialWave 1, FinalWave 5, current wave 2 gives (1 + 2 - 1) / 5 = 0.4. TotalToSpawn:
    /// 3 defeated of 10 gives 0.4. Endless always reports -1.
    /// </summary>
    public float Progress
    {
        get
        {

            if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Waves)
            {
                if (_toSpawnInfo.InitialWave == _toSpawnInfo.FinalWave) return 1.0f;
                return (1f + CurrentWaveNumber - _toSpawnInfo.InitialWave) /
                       (_toSpawnInfo.FinalWave - _toSpawnInfo.InitialWave + 1);
            }
            if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.TotalToSpawn)
            {
                if (_toSpawnInfo.TotalToSpawn == 1) return 1.0f;
                return (DefeatedEnemies + 1f) / _toSpawnInfo.TotalToSpawn;
            }

            return -1f;
        }
    }

    public bool IsLevelCleared
    {
        get
        {
            if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Waves)
            {
                // True from the final wave on (its last kill moves the counter past it), and only
                // once every batch of that wave has nothing left to spawn.
                return ToSpawnInfo.FinalWave <= _currentWave && IsWaveCleared;
            }
            if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.TotalToSpawn)
            {
                // TotalToSpawn clears only when nothing remains to spawn and SpawnedEnemies is
                // empty.
                return RemainingEnemies <= 0 && !(SpawnedEnemies.Count > 0);
            }

            return false;
        }
    }

    public int CurrentWaveNumber => _currentWave;

    public bool IsWaveCleared
    {
        get
        {
            // Also true when CurrentWave holds no batch of _currentWave, as after GetNextWave
            // steps past the final wave and leaves the old list in place.
            foreach (var batch in CurrentWave)
            {
                if (batch.WaveClone.WaveNumber != _currentWave) continue; //If is not part of the current wave, ignore.
                if (batch.WaveClone.AmountToSpawn > 0) return false;
            }
            return true;
        }
    }

    public int MaxAllowedEnemies
    {
        get => _maxAllowedEnemies;
        set
        {
            // Zero or negative values are ignored. With min equal to value, Clamp only caps: in
            // Endless, 10 with a MaxEndlessEnemiesAmount of 8 gives 8; other modes keep value.
            if (value <= 0) return;
            _maxAllowedEnemies = Mathf.Clamp(
                value,
                value,
                ToSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Endless
                    ? ToSpawnInfo.MaxEndlessEnemiesAmount
                    : value);
        }
    }

    #endregion

    #region Functions

    #region Debug

    public void Debug_KillAllSpawnedEnemies()
    {
        // FindObjectsOfType skips inactive objects by default; each enemy goes through the full
        // BeDefeated path, so points and events follow as in play.
        var allEnemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
        foreach (var enemy in allEnemies)
        {
            enemy.BeDefeated(Vector2.zero, 10f);
        }
    }

    public void Debug_KillARandomEnemy()
    {
        var allEnemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
        foreach (var enemy in allEnemies)
        {
            // Defeats the first active enemy in the order FindObjectsOfType returns, then stops.
            if (!enemy.gameObject.activeSelf) continue; //Ignore inactive
            enemy.BeDefeated(Vector2.zero, 10f);
            break;
        }
    }

    #endregion

    public void GetNextWave()
    {
        if (ToSpawnInfo.LevelType != EnemySpawnSO.ELevelType.Waves) return;

        // The counter moves even past FinalWave; returning then without refilling CurrentWave lets
        // IsWaveCleared report true.
        _currentWave++;
        if (ToSpawnInfo.FinalWave < _currentWave) return;
        GetEnemiesFromWave(_currentWave);

        foreach (var batch in CurrentWave)
        {
            for (var i = 0; i < batch.WaveClone.AmountToSpawn; i++)
            {
                // One spawn call per unit of AmountToSpawn, all within this call.
                LevelManager.Instance.RandomlySpawnWithinArea(batch);
            }
        }
    }

    public void GetEnemiesFromWave(int waveNumber)
    {
        // Reuses the same list object, so holders of CurrentWave see the new contents.
        CurrentWave.Clear();
        foreach (var batch in EnemiesToSpawn)
        {
            if (batch.WaveClone.WaveNumber == waveNumber)
            {
                CurrentWave.Add(batch);
            }
        }
    }

    public void AttemptToChangeEndlessDifficulty()
    {
        if (_endlessProgressionSettings.Count <= 0) return;
        // Fired one-time entries are gathered first, because removing from the list inside its
        // foreach would throw.
        var toRemove = new HashSet<EndlessChange>();
        foreach (var difficultyProgressionValues in _endlessProgressionSettings)
        {
            // A one-time change fires only when the kill count equals the threshold exactly, so
            // this must run at that count.
            if (DefeatedEnemies == difficultyProgressionValues.requiredAmountOfKills &&
                difficultyProgressionValues.progressionType ==
                EndlessChange.EProgressionType.OneTimeChange)
            {
                toRemove.Add(difficultyProgressionValues);
                // Goes through the MaxAllowedEnemies setter, so the Endless cap applies and a sum
                // of zero or less is ignored.
                MaxAllowedEnemies += difficultyProgressionValues.increaseMaxAmountOfAllowedEnemies;
                AvailableSpawnValue += difficultyProgressionValues.increaseMaxSpawnValue;
            }
            else if (difficultyProgressionValues.progressionType ==
                     EndlessChange.EProgressionType.Repeatable &&
                     DefeatedEnemies > difficultyProgressionValues.requiredAmountOfKills &&
                     (DefeatedEnemies - difficultyProgressionValues.requiredAmountOfKills) %
                     difficultyProgressionValues.requiredAmountOfRepetitionKills == 0)
            {
                // Repeatable changes fire every requiredAmountOfRepetitionKills kills after the
                // threshold, not at it: threshold 10 and step 5 fire at 15, 20 and 25. A step of 0
                // makes the modulo throw DivideByZeroException once kills pass the threshold.
                MaxAllowedEnemies += difficultyProgressionValues.increaseMaxAmountOfAllowedEnemies;
                AvailableSpawnValue += difficultyProgressionValues.increaseMaxSpawnValue;
            }
        }

        foreach (var toRemoveElem in toRemove)
        {
            _endlessProgressionSettings.Remove(toRemoveElem);
        }
    }

    /// <summary>
    /// Weighted random pick: each batch takes a slice of SpawnChance * AmountToSpawn, and a roll in
    /// 1..total walks down the slices. It recurses until the enemy cap, the spawn budget or the
    /// spawnable batches run out.
    /// </summary>
    public void TryToSpawnNextEnemyFromBatch()
    {
        // The budget only has to be above 0, so it can end negative: budget 10 with cost 3 spawns
        // four times (10, 7, 4, 1), ending at -2.
        if (MaxAllowedEnemies <= SpawnedEnemies.Count ||
            AvailableSpawnValue <= 0) return;

        var collectiveSpawnWeights = CollectiveSpawnChanceOfSpawnableEnemies;
        if (StillSpawnableEnemyBatches.Count <= 0) return;

        // Random.Range with ints leaves out the upper bound, so + 1 lets the roll reach the
        // collective weight (the last batch's slice).
        var enemyWeight = StillSpawnableEnemyBatches.Count == 1 ? 1 : UnityEngine.Random.Range(1, collectiveSpawnWeights + 1);

        // Walk example: weights 6 and 4 with a roll of 7 leave 1 after the first batch and -3
        // after the second, so the second spawns.
        foreach (var batch in EnemiesToSpawn)
        {
            if (batch.BatchClone.CanBeSpawned)
            {
                enemyWeight -= batch.BatchClone.SpawnChance * batch.BatchClone.AmountToSpawn;
                if (enemyWeight <= 0)
                {
                    AvailableSpawnValue -= batch.BatchClone.SpawnCost;
                    // Only these modes shrink a batch; non-consumable Endless batches keep their
                    // full weight.
                    if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.TotalToSpawn ||
                        (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Endless &&
                         batch.BatchClone.EndlessIsCosumable))
                    {
                        batch.BatchClone.AmountToSpawn--;
                    }

                    LevelManager.Instance.RandomlySpawnWithinArea(batch);
                    break; //Found position. Exit cycle
                }
            }
        }


        // Recurses while any batch has weight; the cap and budget checks at the top end it
        // otherwise.
        if (CollectiveSpawnChanceOfSpawnableEnemies > 0)
        {
            TryToSpawnNextEnemyFromBatch();
        }
    }

    #endregion

    public void Initialize(bool createFirstEnemies = true)
    {
        // Fresh lists and counters on every call; the wave counter and enemy cap change only in
        // CreateFirstEnemies.
        EnemiesToSpawn = new List<SpawnedEnemyBatchInfo>();
        CurrentWave = new List<SpawnedEnemyBatchInfo>();
        _endlessProgressionSettings = new List<EndlessChange>();

        DefeatedEnemies = 0;
        SpawnedEnemies = new List<Enemy>();
        RemainingEnemies = _toSpawnInfo.TotalToSpawn;
        AvailableSpawnValue = _toSpawnInfo.MaxSpawnValue;

        if (createFirstEnemies) CreateFirstEnemies();
    }

    public void CreateFirstEnemies()
    {
        // Set on the field, bypassing the setter, so the Endless cap is not applied to this
        // starting value.
        _maxAllowedEnemies = ToSpawnInfo.MaxEnemiesAmount;
        SpawnedEnemyBatchInfo newBatch = null;
        if (_toSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Waves)
        {
            foreach (var batch in _toSpawnInfo.enemyWavesToSpawn)
            {
                newBatch = new SpawnedEnemyBatchInfo(batch);
                EnemiesToSpawn.Add(newBatch);
            }

            // One below InitialWave so GetNextWave's increment lands on it: InitialWave 1 starts
            // at 0 and spawns wave 1.
            _currentWave = _toSpawnInfo.InitialWave - 1;
            GetNextWave();
        }
        else
        {
            if (ToSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Endless)
            {
                // Uses a GetDeepClone result, since AttemptToChangeEndlessDifficulty removes fired
                // one-time entries from this list.
                _endlessProgressionSettings = ToSpawnInfo.endlessDifficultyProgression.GetDeepClone();
            }

            foreach (var batch in _toSpawnInfo.EnemiesToSpawn)
            {
                newBatch = new SpawnedEnemyBatchInfo(batch);
                EnemiesToSpawn.Add(newBatch);
            }

            // One call fills the level up to the cap or budget through recursion.
            TryToSpawnNextEnemyFromBatch();
        }
    }
}
