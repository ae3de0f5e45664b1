using Sakura;
using UnityEngine;

/// <summary>
/// Used as a subsetting inside <see cref="ObjectPoolSettingsSO">ObjectPoolSettingsSO</see> to determine how to replenish the spawned objects gradually
/// </summary>
[System.Serializable]
public class GraduallyIncreasePoolSettingsSO : CustomScriptableObject
{
    /// <summary>
    /// Only targetAmount plus the pool's current count is aimed for when true, since the flag is
    /// passed as createTargetAmount to GraduallyIncreasePool.
    /// </summary>
    [Header("Amount To Add")]
    /// <summary>
    /// When true, regardless of final batch size only targetAmountToAdd objects will be pooled.
    /// </summary>
    [Tooltip("When true, regardless of final batch size only targetAmountToAdd objects will be pooled.")]
    public bool createOnlyUntilTargetAmount = false;

    /// <summary>
    /// Time in seconds that needs to pass before batchSize objects are pooled.
    /// </summary>
    [Space(5)]
    [Tooltip("Time in seconds that needs to pass before batchSize objects are pooled.")]
    public float timeBetweenBatchSpawn = 0.0f;

    /// <summary>
    /// How many game objects will be pooled after the amounts of seconds defined by timeBetweenBatchSpawn have passed?
    /// </summary>
    [Space(5)]
    [Header("Batch Settings")]
    [Tooltip("How many game objects will be pooled after the amounts of seconds defined by timeBetweenBatchSpawn have passed?")]
    public int batchSize = 1;
}
