using System;
using UnityEngine;
using Sakura;

/// <summary>
/// Not intended for use as a monobehaviour.
/// <para></para>
/// Used mainly as a holder of the reference of a pool, so it modifies it instead of having to find the gameobject's pooled object each time a spawn is requested
/// </summary>
[System.Serializable]
public class ObjectSpawner : CustomBaseClass, IObjectPool
{
    /// <summary>
    /// Serialized so spawners defined in the inspector keep their prefab; the pool reference is
    /// found again at runtime.
    /// </summary>
    [SerializeField]
    private GameObject _toSpawn;

    private ObjectPool _poolReference;

    private GameObject ToSpawn { get => _toSpawn; }
    /// <summary>
    /// Resolved lazily so a spawner deserialized before the manager exists can still find its pool
    /// on first use; with no prefab set it stays null.
    /// </summary>
    private ObjectPool PoolReference { get { if (_poolReference == null) AttemptToInitialize(); return _poolReference;} }

    /// <summary>
    /// Constructor for an object spawner.
    /// </summary>
    /// <param name="toSpawn">The game object to spawn.</param>
    public ObjectSpawner(GameObject toSpawn)
    {
        _toSpawn = toSpawn;
        AttemptToInitialize();
    }

    /// <summary>
    /// Attempts to initialize the pool reference.
    /// <para></para>
    /// If fails (i.e. null gameobject to spawn) nothing happens; otherwise the pool to used reference is initialized.
    /// </summary>
    private void AttemptToInitialize()
    {
        if (_toSpawn == null) return;

        // Creates the pool if the prefab has none yet; returns null when the prefab lacks
        // APooledObject.
        _poolReference = ObjectPoolManager.Instance.FindPrefabPool(_toSpawn);
    }

    #region IObjectPool implementation
    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Spawn_Above/*'/>
    /// </summary>
    /// <param name="enableObject"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Spawn_EnableObject/*'/></param>
    /// <param name="parentTransformIsUnscpecified"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Spawn_ParentTransFormIsUnspecified/*'/></param>
    /// <returns>The spawned pooled object.</returns>
    public GameObject Spawn(bool enableObject = true, bool parentTransformIsUnscpecified = true)
    {
        // Every call forwards to the pool; a null pool reference (no prefab, or no APooledObject)
        // throws here.
        return PoolReference.Spawn(enableObject, parentTransformIsUnscpecified);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Spawn_Overload_Above/*'/>
    /// </summary>
    /// <param name="initialPosition">Initial position of the spawned object.</param>
    /// <param name="initialRotation">Initial rotation of the spawned object.</param>
    /// <param name="initialParent">The initial parent of the object. When unspecified the object will be parented under the pool.</param>
    /// <param name="enableObject">When true, the now activated game object is also activated in the hierarchy.</param>
    /// <returns>The spawned pooled object.</returns>
    public GameObject Spawn(Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, bool enableObject = true)
    {
        return PoolReference.Spawn(initialPosition, initialRotation, initialParent, enableObject);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/DelayedSpawn_Above/*'/>
    /// </summary>
    /// <param name="spawnTimer">Time until the game object is spawned.</param>
    /// <param name="parentTransformIsUnspecified"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Spawn_ParentTransFormIsUnspecified/*'/></param>
    /// <param name="cancelSpawnCondition"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/DelayedSpawn_CancelSpawnCondition/*'/></param>
    /// <returns>The to-be spawned gameobject.</returns>
    public GameObject DelayedSpawn(float spawnTimer, bool parentTransformIsUnspecified = true, Func<bool> cancelSpawnCondition = null)
    {
        return PoolReference.DelayedSpawn(spawnTimer, parentTransformIsUnspecified, cancelSpawnCondition);
    }

    /// <summary>
    /// Same as the other overload of DelayedSpawn(...)
    /// <para></para>
    /// however it allows to specify a parent transform for the spawned game object.
    /// </summary>
    /// <param name="spawnTimer">Time until the game object is spawned.</param>
    /// <param name="initialPosition">The initial position of the spawned object.</param>
    /// <param name="initialRotation">The initial rotation of the spawned object.</param>
    /// <param name="initialParent">The initial parent of the object. When unspecified the object will be parented under the pool.</param>
    /// <param name="cancelSpawnCondition">When specified, the game object will not spawn if the condition is met.</param>
    /// <returns>The to-be spawned gameobject.</returns>
    public GameObject DelayedSpawn(float spawnTimer, Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, Func<bool> cancelSpawnCondition = null)
    {
        return PoolReference.DelayedSpawn(spawnTimer, initialPosition, initialRotation, initialParent, cancelSpawnCondition);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Despawn/*'/>
    /// </summary>
    /// <param name="toDespawn">The game object to despawn.</param>
    public void Despawn(GameObject toDespawn)
    {
        PoolReference.Despawn(toDespawn);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/PoolTransform/*'/>
    /// </summary>
    public Transform PoolTransform { get => PoolReference.PoolTransform; }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Destroy/*'/>
    /// </summary>
    /// <param name="toDestroy"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Destroy2_Param/*'/></param>
    public void Destroy(GameObject toDestroy)
    {
        PoolReference.Destroy(toDestroy);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/ReplacePooledObjectType/*'/>
    /// </summary>
    /// <param name="newPooledObject"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/ReplacePooledObjectType_newPooledObject/*'/></param>
    /// <param name="newPoolSize"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/ReplacePooledObjectType_newPoolSize/*'/></param>
    public void ReplacePooledObjectType(GameObject newPooledObject, int newPoolSize = -1)
    {
        PoolReference.ReplacePooledObjectType(newPooledObject, newPoolSize);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/DestroyPool/*'/>
    /// </summary>
    public void DestroyPool()
    {
        PoolReference.DestroyPool();
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/GraduallyIncreasePool/*'/>
    /// </summary>
    /// <param name="targetAmount"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/GraduallyIncreasePool_TargetAmount/*'/></param>
    /// <param name="incrementSize"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/GraduallyIncreasePool_IncrementSize/*'/></param>
    /// <param name="poolingOffset"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/GraduallyIncreasePool_PoolingOffset/*'/></param>
    /// <param name="createTargetAmount"><include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/GraduallyIncreasePool_CreateTargetAmount/*'/></param>
    public void GraduallyIncreasePool(int targetAmount, int incrementSize, float poolingOffset, bool createTargetAmount = false)
    {
        PoolReference.GraduallyIncreasePool(targetAmount, incrementSize, poolingOffset, createTargetAmount);
    }

    /// <summary>
    /// <include file='ObjectPoolDocs.xml' path='docs/members[@name="objectpool"]/Init/*'/>
    /// </summary>
    public void Init()
    {
        PoolReference.Init();
    }
    #endregion
}
