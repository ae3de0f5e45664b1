using System;
using System.Linq;
using UnityEngine;
using Sakura;

/// <summary>
/// Used to spawn enemies in a given level. This has several options such as if it can spawn any amount of times or only after a certain amount of enemies of that class have been defeated.
/// </summary>
[Serializable]
public class EnemySpawnBatch : CollapsableListItem, ICloneable
{
    public enum SpawnMoment
    {
        Anytime,
        OnlyAfterXKills,
        WhenAllOthersDefeated,
    }

    /// <summary>
    /// A batch that has run out is never spawnable, whatever the moment or cost.
    /// </summary>
    public bool CanBeSpawned
    {
        get
        {
            if (!AreThereStillSpawnableEnemies)
            {
                return false;
            }

            return IsTheRightMomentToSpawn && IsCostEffective;
        }
    }

    /// <summary>
    /// A cost equal to the value still available passes.
    /// </summary>
    public bool IsCostEffective => SpawnCost <= Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.AvailableSpawnValue;

    public bool IsTheRightMomentToSpawn
    {
        get
        {
            // With WhenAllOthersDefeated, any enemy still alive blocks this batch, including one
            // spawned from another such batch, and so does any other batch with enemies left to
            // spawn, save such batches later in the list.
            return _spawnMoment == SpawnMoment.Anytime 
                   || (_spawnMoment == SpawnMoment.OnlyAfterXKills 
                       && Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.DefeatedEnemies >= _spawnAfterXKills) 
                   || (_spawnMoment == SpawnMoment.WhenAllOthersDefeated 
                       && Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.SpawnedEnemies.Count == 0 /* This should be 0 to make sure that all enemies were defeated, not just the pool wasn't spawned yet*/
                       && Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.EnemiesToSpawn.Select(b => b.BatchClone).Where(b => b.AreThereStillSpawnableEnemies)
                           .OrderBy(b => b._spawnMoment == SpawnMoment.WhenAllOthersDefeated).FirstOrDefault() == this);
        }
    }

    /// <summary>
    /// Spawned counts are tracked on clones, so this decreasing to zero does not change the asset.
    /// </summary>
    public bool AreThereStillSpawnableEnemies => _amountToSpawn > 0;

    #region SERIALIZED_FIELDS

    /// <summary>
    /// Enemy that will be spawned according to what the settings allows.
    ///
    /// Make sure the enemy class inherits from IPooledObject.
    /// </summary>
    [SerializeField]
    [Tooltip("Enemy that will be spawned according to what the settings allows.\n\nMake sure the enemy class inherits from IPooledObject.")]
    private GameObject _enemy;

    public GameObject Enemy => _enemy;

    /// <summary>
    /// "Cost" the spawned enemy will have for the spawned enemies total, the higher the cost, the less units that will be able to be spawned overall.
    /// </summary>
    [SerializeField]
    [Tooltip("\"Cost\" the spawned enemy will have for the spawned enemies total, the higher the cost, the less units that will be able to be spawned overall.")]
    private int _spawnCost;

    public int SpawnCost => _spawnCost;

    /// <summary>
    /// Weight the enemies from this EnemySpawnBatch have that determines their probability of being spawned.
    ///
    /// The spawn chance % is determined by this value divided by the sum of all Spawn Chances of the list.
    /// 
    /// At runtime, the moment all enemies that can be spawned from this EnemySpawnBatch the weight becomes 0 (so it can no longer be selected).
    /// </summary>
    [SerializeField]
    [Tooltip("Weight the enemies from this EnemySpawnBatch have that determines their probability of being spawned.\n\nThe spawn chance % is determined by this value divided by the sum of all Spawn Chances of the list.\n\nAt runtime, the moment all enemies that can be spawned from this EnemySpawnBatch the weight becomes 0 (so it can no longer be selected).")]
    private int _spawnChance;

    public int SpawnChance => _spawnChance;

    /// <summary>
    /// Determines the allowed moments to spawn enemies from this batch.
    ///
    /// Anytime: Whenever a spawn request is made, as long as there are still enemies left to spawn from this EnemySpawnBatch, there is a chance one enemy from here will be spawned.
    ///
    /// Only After X Defeated: Disables the ability for enemies to be spawned until a certain amount of enemies have been defeated.
    /// 
    /// When All Other Defeated: Disables the enemies from being spawned until all of the enemies that don't have this option enabled are defeated.
    /// When several EnemySpawnBatch have this option selected, after all the enemies are defeated, the first batch in the list with this option will start to be spawned. After said batch is defeated, the second comes, etc.
    /// </summary>
    [SerializeField]
    [Tooltip("Determines the allowed moments to spawn enemies from this batch.\n\nAnytime: Whenever a spawn request is made, as long as there are still enemies left to spawn from this EnemySpawnBatch, there is a chance one enemy from here will be spawned.\n\nOnly After X Defeated: Disables the ability for enemies to be spawned until a certain amount of enemies have been defeated.\n\nWhen All Other Defeated: Disables the enemies from being spawned until all of the enemies that don't have this option enabled are defeated.\nWhen several EnemySpawnBatch have this option selected, after all the enemies are defeated, the first batch in the list with this option will start to be spawned. After said batch is defeated, the second comes, etc.")]
    private SpawnMoment _spawnMoment;

    public SpawnMoment ToSpawnMoment => _spawnMoment;

    /// <summary>
    /// Determines the amount of kills that need to be done prior to when the enemies from this batch can start spawning.
    ///
    /// Only used when Spawn Moment is set to SpawnMoment.OnlyAfterXDefeated.
    /// </summary>
    [SerializeField]
    [Tooltip("Determines the amount of kills that need to be done prior to when the enemies from this batch can start spawning.\n\nOnly used when Spawn Moment is set to SpawnMoment.OnlyAfterXDefeated.")]
    private int _spawnAfterXKills;

    public int SpawnAfterXKills => _spawnAfterXKills;

    /// <summary>
    /// Determines if on an endless level this wave of enemies is consumable, meaning that instead of an infinite amount, only the specified amount of enemies will be spawned.
    ///
    /// This is useful when it is desired to always have an initial pool of enemies before spawning the real endless deal.
    ///
    /// NOTE: This option will only be used on endless types of levels, for other cobfigurations this value will be ignored. 
    /// </summary>
    [SerializeField]
    [Tooltip("Determines if on an endless level this wave of enemies is consumable, meaning that instead of an infinite amount, only the specified amount of enemies will be spawned.\n\nThis is useful when it is desired to always have an initial pool of enemies before spawning the real endless deal.\n\nNOTE: This option will only be used on endless types of levels, for other cobfigurations this value will be ignored.")]
    private bool _endlessIsCosumable;

    public bool EndlessIsCosumable
    {
        get => _endlessIsCosumable;
        set => _endlessIsCosumable = value;
    }

    /// <summary>
    /// Determines the amount of enemies that will be spawned.
    /// </summary>
    [SerializeField]
    [Tooltip("Determines the amount of enemies that will be spawned.")]
    private int _amountToSpawn = 1;

    public int AmountToSpawn
    {
        get => _amountToSpawn;
        set => _amountToSpawn = value;
    }

    #endregion SERIALIZED_FIELDS

    /// <summary>
    /// Shallow copy; the clone shares the enemy prefab reference, while counts and settings are
    /// copied.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    public override string ToString()
    {
        // Throws if no enemy prefab is assigned.
        return "[Enemy Name: " + _enemy.name + ", Spawn Cost: " + _spawnCost + ", Spawn Chance: " + _spawnChance + ", Amount To Spawn: " + _amountToSpawn + "]";
    }
}
