using System;
using UnityEngine;
using Sakura;

/// <summary>
/// Represents a single enemy wave that is found in the EnemySpawnSO script.
/// This only has information about said wave, used to handle the spawning cycles.
/// This class has all of the serializeable fields that determine what will, and how will, enemies be spawned in the level, as well as the amount of waves that will be used.
/// </summary>
[Serializable]
public class EnemyWave : CustomBaseClass, ICloneable
{
    [SerializeField]
    [Tooltip("Enemy that will be spawned \"Amount To Spawn\" number of times when wave number \"Wave Number\" starts.")]
    private GameObject _enemy;

    public GameObject Enemy => _enemy;

    [SerializeField]
    private int _amountToSpawn;

    public int AmountToSpawn
    {
        get => _amountToSpawn;
        set => _amountToSpawn = value;
    }

    [SerializeField]
    private int _waveNumber;

    public int WaveNumber => _waveNumber;

    /// <summary>
    /// Shallow copy; the prefab is shared so spawned counts can change on the clone alone.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
