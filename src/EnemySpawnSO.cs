using System;
using System.Collections.Generic;
using System.Linq;
using Sakura;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Used to change how enemies will be spawned in the level.
/// This SO can generate enemies following different types such as endless or waves.
/// </summary>
public class EnemySpawnSO : CustomScriptableObject
{
    public enum ELevelType
    {
        Normal = 0,
        TotalToSpawn = Normal,
        Waves = 1,
        Endless = 2,
    }

    #region SERIALIZED_FIELDS

    [SerializeField]
    [Tooltip("Determines the way the enemies will be spawned throughout the level.\n\nNormal: The enemies will be spawned as random as long as the fulfill a given condition such as amount of enemies defeated.\n\nWaves: Enemies will be spawned as waves of pre - defined enemies, where the next \"batch\" will be spawned only when those of the current wave have been defeated.\n\nEndless: The level will never end and will become gradually more difficult.")]
    private ELevelType _levelType;

    [SerializeField]
    [HideInInspector]
    [Tooltip("Amount of enemies that will be spawned in total (value is different if waves will be used).")]
    private int _totalToSpawn;

    #region Normal LevelType
    [HideInInspector]
    [Tooltip("List that contains all of the enemies that will be spawned.")]
    public List<EnemySpawnBatch> enemiesToSpawn = new List<EnemySpawnBatch>();

    [SerializeField]
    [HideInInspector]
    [Tooltip("Delimits the maximum amount of enemies that can be spawned from Enemies To Spawn according to their individual spawn cost.\n\nCost varies depending on the settings of (also) Enemies To Spawn.")]
    private int _maxSpawnValue = 1; // "Cost" units.

    [SerializeField]
    [HideInInspector]
    [Range(1, 30)]
    [Tooltip("Determines the amount of enemies that will be allowed to active at any given moment.\n\nThe value of Remaining Spawn Value (private field) takes priority over this value.")]
    private int _maxEnemiesAmount = 5;

    [SerializeField]
    [HideInInspector]
    [Range(1, 30)]
    [Tooltip("Determines the maximum amount of enemies that can be at the screen at once during endless levels.")]
    private int _maxEndlessEnemiesAmount = 15;

    private float _remainingSpawnValue;

    /// <summary>
    /// Counts each batch that still has enemies once, at one enemy's cost, whatever its amount.
    /// </summary>
    public int TotalCost
    {
        get
        {
            int cost = 0;
            foreach (var batch in enemiesToSpawn)
            {
                if (batch.AmountToSpawn > 0)
                {
                    cost += batch.SpawnCost;
                }
            }

            return cost;
        }
    }

    /// <summary>
    /// Sum of weights from batches that still have enemies, so used-up batches drop out of the
    /// weighted pick.
    /// </summary>
    public int TotalChance
    {
        get
        {
            int chance = 0;
            foreach (var batch in enemiesToSpawn)
            {
                if (batch.AmountToSpawn > 0)
                {
                    chance += batch.SpawnChance;
                }
            }

            return chance;
        }
    }

    /// <summary>
    /// Stays at int.MaxValue when no batch can spawn right now, which no cost can meet.
    /// </summary>
    public float MinimalAvailableCost
    {
        get
        {
            float minAvailableCost = int.MaxValue;
            foreach (var batch in enemiesToSpawn)
            {
                if (batch.CanBeSpawned && batch.SpawnCost < minAvailableCost)
                {
                    minAvailableCost = batch.SpawnCost;
                }
            }

            return minAvailableCost;
        }
    }
    #endregion

    #region Waves LevelType
    [Tooltip("List that contains the enemies to be spawned in a wave after wave basis.")]
    [HideInInspector]
    public List<EnemyWave> enemyWavesToSpawn = new List<EnemyWave>();

    [SerializeField]
    [HideInInspector]
    [Tooltip("Number of the first wave of Enemy Waves To Spawn.")]
    private int _initialWave = int.MaxValue;

    [SerializeField]
    [HideInInspector]
    [Tooltip("Number of the final wave of Enemy Waves To Spawn.")]
    private int _finalWave = int.MinValue;
    #endregion

    #region Endless LevelType
    [HideInInspector]
    public List<EndlessChange> endlessDifficultyProgression;
    #endregion
    #endregion

    #region  ESSENTIAL PROPERTIES
    public int TotalToSpawn
    {
        get => _totalToSpawn;
        set => _totalToSpawn = value;
    }

    public List<EnemySpawnBatch> EnemiesToSpawn => enemiesToSpawn;

    public int InitialWave => _initialWave;

    public int FinalWave => _finalWave;

    public int MaxSpawnValue
    {
        get => _maxSpawnValue;
        set => _maxSpawnValue = value;
    }

    public int MaxEnemiesAmount
    {
        get
        {
            return _maxEnemiesAmount;
        }

        set => _maxEnemiesAmount = value;
    }

    public int MaxEndlessEnemiesAmount
    {
        get => _maxEndlessEnemiesAmount;
        set => _maxEndlessEnemiesAmount = value;
    }

    public ELevelType LevelType
    {
        get => _levelType;
        set => _levelType = value;
    }
    #endregion

    #region DEBUGGING

    /// <summary>
    /// Returns true when every cost is positive.
    /// </summary>
    public bool Debug_AreAllCostsPositive
    {
        get
        {
            foreach (var element in EnemiesToSpawn)
            {
                if (element.SpawnCost <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Reading this recomputes _initialWave and _finalWave as a side effect.
    /// </summary>
    public bool Debug_CheckIfConsecutiveWavesAreUsed
    {
        get
        {
            // Updates the initial and final waves to the first and last wave numbers, respectively.
            _initialWave = int.MaxValue;
            _finalWave = int.MinValue;

            var numbers = new HashSet<int>();
            foreach (var element in enemyWavesToSpawn)
            {
                _initialWave = _initialWave > element.WaveNumber ? element.WaveNumber : _initialWave;
                _finalWave = _finalWave < element.WaveNumber ? element.WaveNumber : _finalWave;
                if (!numbers.Contains(element.WaveNumber))
                {
                    numbers.Add(element.WaveNumber);
                }
            }

            // At least the same amount of maximum waves will be needed to play throughout the level (so if 3 waves are used, the initial wave is 1 and the final wave is 3, the total amount of waves will need to be 3)
            for (int i = _initialWave; i < _finalWave; i++)
            {
                if (!numbers.Contains(i))
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_AreWaveEnemiesValid
    {
        get
        {
            foreach (var element in enemyWavesToSpawn)
            {
                if (element.Enemy == null || element.Enemy.GetComponent<Enemy>() == null)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_AreWaveSpawnAmountsValid
    {
        get
        {
            foreach (var element in enemyWavesToSpawn)
            {
                if (element.AmountToSpawn <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Treats each kill as one spawned enemy and unlocks kill-gated batches until nothing changes;
    /// WhenAllOthersDefeated batches are left out.
    /// </summary>
    public bool Debug_CanEverythingBeSpawned
    {
        get
        {
            var maxAmount = 0;
            List<EnemySpawnBatch> toCheck = new List<EnemySpawnBatch>();
            List<EnemySpawnBatch> toRemove = new List<EnemySpawnBatch>();
            foreach (var batch in enemiesToSpawn)
            {
                // All the spawn batches that don't depend on any additional value.
                if (batch.ToSpawnMoment == EnemySpawnBatch.SpawnMoment.Anytime)
                {
                    maxAmount += batch.AmountToSpawn;
                }
                else if (batch.ToSpawnMoment == EnemySpawnBatch.SpawnMoment.OnlyAfterXKills)
                {
                    // Adds all the batches that depend on kills.
                    toCheck.Add(batch);
                }
            }

            // While there is something to check, this HAS to keep going until all the options are accounted for.
            bool changed = true;
            // Each pass can only remove batches, so the loop ends once a pass unlocks nothing.
            while (changed)
            {
                changed = false;
                foreach (var batch in toCheck)
                {
                    // If the amount of kills is there, add it.
                    if (batch.SpawnAfterXKills <= maxAmount)
                    {
                        changed = true;
                        // This batch will be removed - this is required to not throw an InvalidOperationException because the Foreach can't modify the collection.
                        toRemove.Add(batch);
                        // If this batch was able to be spawned, its amount of enemies to spawn is included so it can fulfill or not the requisite of the following batch positions.
                        maxAmount += batch.AmountToSpawn;
                    }
                }

                foreach (var batch in toRemove)
                {
                    // All the batches that can be already spawned are removed so it doesn't take them into consideration in the next loop.
                    toCheck.Remove(batch);
                }

                toRemove.Clear();
            }

            // If everything was possible, all batches would be removed from toCheck.
            return toCheck.Count == 0;
        }
    }

    public bool Debug_AreAllEnemyEntriesValid
    {
        get
        {
            foreach (var spawnEntry in enemiesToSpawn)
            {
                if (spawnEntry.Enemy == null || spawnEntry.Enemy.GetComponent<Enemy>() == null)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_AreAllSpawnAmountsValid
    {
        get
        {
            foreach (var spawnEntry in enemiesToSpawn)
            {
                if (spawnEntry.AmountToSpawn <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_CanAllBeEnemiesBeSpawned
    {
        get
        {
            foreach (var spawnEntry in enemiesToSpawn)
            {
                // Checks each batch against the starting budget, which endless changes may later
                // raise.
                if (spawnEntry.SpawnCost > _maxSpawnValue)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_AreRequiredAmountOfKillsRepeatedOnEndless
    {
        get
        {
            // Returns true on the first repeated kill count, meaning two changes fire at the same
            // mark.
            var killCounts = new HashSet<int>();
            foreach (var change in endlessDifficultyProgression)
            {
                if (!killCounts.Contains(change.requiredAmountOfKills))
                {
                    killCounts.Add(change.requiredAmountOfKills);
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
    }

    public bool Debug_AreTherePointlessEndlessOptions
    {
        get
        {
            foreach (var change in endlessDifficultyProgression)
            {
                if (change.increaseMaxSpawnValue == 0 && change.increaseMaxAmountOfAllowedEnemies == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public bool Debug_AreEndlessOptionsEmpty
    {
        get => endlessDifficultyProgression.Count <= 0;
    }

    public bool Debug_CanAllEndlessEnemiesBeSpawned
    {
        get
        {
            // Adds every endless raise, including negative ones, to get the highest budget the
            // level can reach, assuming all changes fire.
            int maxAmount = _maxSpawnValue;
            foreach (var change in endlessDifficultyProgression)
            {
                maxAmount += change.increaseMaxSpawnValue;
            }

            foreach (var baseUnit in EnemiesToSpawn)
            {
                if (baseUnit.SpawnCost > maxAmount)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_EndlessOptionsHaveInvalidRequiredKillAmount
    {
        get
        {
            foreach (var element in endlessDifficultyProgression)
            {
                if (element.requiredAmountOfKills <= 0)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public bool Debug_AllBatchesHaveChanceToSpawn
    {
        get
        {
            foreach (var element in EnemiesToSpawn)
            {
                if (element.SpawnChance <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Debug_AllEndlessBatchesHaveValidAmountToSpawn
    {
        get
        {
            foreach (var element in EnemiesToSpawn)
            {
                if (element.AmountToSpawn <= 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
    #endregion

    #region CUSTOM_METHODS

    /// <summary>
    /// Updates the total to spawn based on the specified level type (normal, waves, or endless).
    /// </summary>
    public void Debug_UpdateTotalEnemies()
    {
        _totalToSpawn = 0;
        if (LevelType == ELevelType.Waves)
        {
            // Adds the amount of enemies to spawn for all entries of the waves list.
            foreach (var element in enemyWavesToSpawn)
            {
                _totalToSpawn += element.AmountToSpawn;
            }
        }
        else if (LevelType == ELevelType.Normal)
        {
            // Adds the amount of enemies to spawn for all entries of the enemies to spawn list.
            foreach (var element in EnemiesToSpawn)
            {
                _totalToSpawn += element.AmountToSpawn;
            }
        }
        else
        {
            // Endless levels use a fixed large total instead of counting batch amounts.
            _totalToSpawn = 8112000;
        }
    }

    #endregion
}
