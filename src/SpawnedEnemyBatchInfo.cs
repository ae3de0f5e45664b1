using System;
using Sakura;
using UnityEngine;

/// <summary>
/// A helper class that allows an EnemySpawnBatch to work properly by keeping track of changed values on enemy spawns.
/// Specially useful when using object pools, as the values of scriptable objects can't be changed at runtime (and if it were possible, it would result on unexpected behaviour).
/// This contains a clone of the given batch or wave, as well as the object spawner that uses its enemy prefab.
/// </summary>
[Serializable]
public class SpawnedEnemyBatchInfo
{
    public EnemySpawnBatch BatchClone { get; set; }
    public EnemyWave WaveClone { get; set; }
    public ObjectSpawner Spawner{ get; set; }

    public SpawnedEnemyBatchInfo(EnemySpawnBatch reference)
    {
        // With a null reference the clone and spawner stay null, and callers must handle that.
        if (reference == null)
        {
            return;
        }
        BatchClone = (EnemySpawnBatch)reference.Clone();
        // The spawner is built from the prefab of the original, which the clone shares.
        Spawner = new ObjectSpawner(reference.Enemy);
    }

    public SpawnedEnemyBatchInfo(EnemyWave reference)
    {
        if (reference == null)
        {
            return;
        }
        WaveClone = (EnemyWave)reference.Clone();
        Spawner = new ObjectSpawner(reference.Enemy);
    }
}
