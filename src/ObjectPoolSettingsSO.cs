using System;
using UnityEngine;
using Sakura;

/// <summary>
/// Data holder for easy creation of pools based on instance type and to reduce creation of pools and require to pass too many arguments through methods.
/// </summary>
[System.Serializable]
public class ObjectPoolSettingsSO : CustomScriptableObject
{
    /// <summary>
    /// GameObject that the pooled list will be made out of.
    /// </summary>
    [Tooltip("GameObject that the pooled list will be made out of.")]
    public GameObject pooledObject;

    /// <summary>
    /// Determines the MAX size this pool is allowed to have at any given time.
    /// </summary>
    [Tooltip("Determines the MAX size this pool is allowed to have at any given time.\n\nIndefinite Max: The amount of pooled objects that can be created is unlimited, they will be created as they are needed and requested.\nUseful when it is uncertain the amount of objects needed but there shouldn't be a shortage (i.e. the bullets of a bullet hell).\n\nPre-Defined Max: There can only be between initialPoolSize and maxPoolSize amount of pooled objects.\n\nOnly Initial Batch: There will only be initialPoolSize number of pooled objects at any given time.\nUseful when it is intended to have a limited amount of something.")]
    public PoolSizeOptions maxPoolSizeOption;

    /// <summary>
    /// Max allowed of pooledObjects that can be created.
    /// <para></para>
    /// Used when maxPoolSizeOption is PoolSizeOptions.PreDefinedMax.
    /// </summary>
    [Tooltip("Max allowed of pooledObjects that can be created.\n\nUsed when maxPoolSizeOption is PoolSizeOptions.PreDefinedMax.")]
    public int maxPoolSize = -1;

    /// <summary>
    /// Determines how the first batch of pooledObjects will be made.
    /// <para></para>
    /// <strong>All At Once</strong>: As the option implies, the pooledObjects will be created at the moment the CustomMonoBehaviour is loaded.
    /// <para></para>
    /// <strong>Gradually</strong>: This option will make the pooledObjects to be gradually added (the first sub-batch is immediately added though) as the options specify.
    /// <para></para>
    /// <strong>All At Once (After Time)</strong>:Same functionality as AllAtOnce, but preloading will only happen after a pre-defined amount of time has passed.
    /// <para></para>
    /// <strong>Gradually (After Time)</strong>: Same functionality as Gradually, but preloading will only happen after a pre-defined amount of time has passed.
    /// </summary>
    [Tooltip("Determines how the first batch of pooledObjects will be made.\n\nAll At Once: As the option implies, the pooledObjects will be created at the moment the CustomMonoBehaviour is loaded.\n\nGradually: This option will make the pooledObjects to be gradually added (the first sub-batch is immediately added though) as the options specify.\n\nAll At Once (After Time):Same functionality as AllAtOnce, but preloading will only happen after a pre-defined amount of time has passed.\n\nGradually (After Time): Same functionality as Gradually, but preloading will only happen after a pre-defined amount of time has passed.")]
    public PreLoadOptions preLoadOptions;

    /// <summary>
    /// Amount of time that needs to be waited before the pooling initialization starts.
    /// </summary>
    [Tooltip("Amount of time that needs to be waited before the pooling initialization starts.")]
    public float preLoadWaitTimer = 0f;

    /// <summary>
    /// Read only by the Gradually preload options; the pool dereferences it there without a null
    /// check.
    /// </summary>
    public GraduallyIncreasePoolSettingsSO graduallyIncreasePoolSettingsSO;

    /// <summary>
    /// Initial number of instances of pooledObject the list will contain once created.
    /// <para></para>
    /// Leave on 0 if inteded to be gradually increased as the game runs.
    /// </summary>
    [Tooltip("Initial number of instances of pooledObject the list will contain once created.\n\nLeave on 0 if inteded to be gradually increased as the game runs.")]
    public int initialPoolSize = 0;

    /// <summary>
    /// The AfterTime options wait preLoadWaitTimer seconds before creating anything.
    /// </summary>
    public enum PreLoadOptions { AllAtOnce, Gradually, AllAtOnceAfterTime, GraduallyAfterTime }

    /// <summary>
    /// maxPoolSize applies only to PreDefinedMax, and initialPoolSize is the hard cap for
    /// OnlyInitialBatch.
    /// </summary>
    public enum PoolSizeOptions { IndefiniteMax, PreDefinedMax, OnlyInitialBatch}
}
