using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sakura;
using Sakura.Core;
using Polenter.Serialization;

/// <summary>
/// Manages a collection of objects of the same type, reusing them to save in memory allocation costs, by reusing a pool of that object.
/// </summary>
[System.Serializable]
public class ObjectPool : CustomMonoBehaviour, IObjectPool
{
    [Header("Settings")]
    /// <summary>
    /// Settings that determine the gameobject that will be spawned, the amount, etc.
    /// </summary>
    [Tooltip("Settings that determine the gameobject that will be spawned, the amount, etc.")]
    public ObjectPoolSettingsSO settings;

    /// <summary>
    /// GameObject that is currently being used, it change change during runtime so it might not be the pre-defined on settings.
    /// <para>When manually creating pools via inspector, this doesn't need to be set. ("Settings" specifies this)</para>
    /// </summary>
    [Tooltip("GameObject that is currently being used, it change change during runtime so it might not be the pre-defined on settings.\n\nWhen manually creating pools via inspector, this doesn't need to be set. (\"Settings\" specifies this)")]
    [ReadOnly]
    public GameObject pooledObject;

    /// <summary>
    /// GameObject list containing all pooled pooledObject instances.
    /// </summary>
    [Tooltip("GameObject list containing all pooled pooledObject instances.")]
    [HideInInspector]
    [SerializeField]
    public List<GameObject> pooledObjects = new List<GameObject>();

    /// <summary>
    /// Awake overwrites this with the pool's own transform, so a value set in the inspector does
    /// not survive to runtime.
    /// </summary>
    [HideInNormalInspector]
    public Transform poolTransform;

    /// <summary>
    /// Indexes reserved by Spawn and DelayedSpawn; an inactive object whose index is here is still
    /// skipped, which keeps a delayed spawn from being handed out twice before it activates.
    /// </summary>
    private HashSet<int> _indexesInUse;

    /// <summary>
    /// Event raised when a null field of the pool has been deleted.
    /// <para></para>
    /// This functionality is used so all the pool and instances of the pooled object can update their indexes.
    /// </summary>
    public event EventHandler<NullReferenceIsDeletedEventArgs> NullReferenceIsDeleted;

    /// <summary>
    /// Provides access to the physical location of the pool's holder.
    /// <para>Setter: Sets the new value to the pool's holder.</para>
    /// </summary>
    public Transform PoolTransform
    {
        get => poolTransform;
        set => poolTransform = value;
    }

    #region IObjectPool interface implementation
    /// <summary>
    /// Spawns an existent instance of the pool's initialized object.
    /// <para></para>
    /// This function does not reduce the pool's total size or replaces objects in game, in the other hand it designates a new index as "in use"
    /// within the pool so it can't be re-spawned until it has been despawned and therefore being no longer "in use" because of its index.
    /// (Additionally it returns the desired gameobject to spawn, which otherwise would require the index returned from index property or to manually find it afterwards with a loop)
    /// </summary>
    /// <param name="enableObject">When true, the now activated game object is also activated in the hierarchy.</param>
    /// <param name="parentTransformIsUnscpecified">
    /// When set to true, the spawned game object is added to the pool's transform as a child.
    /// <para></para>
    /// Otherwise the game object inherits no parent transform.
    /// </param>
    /// <returns>The spawned pooled object.</returns>
    public GameObject Spawn(bool enableObject = true, bool parentTransformIsUnscpecified = true)
    {
        // The private Spawn chooses the index but never reserves it; each public overload must add
        // it to _indexesInUse itself.
        int rIndex = 0;
        GameObject newObject = Spawn(out rIndex, enableObject, parentTransformIsUnscpecified);

        if (newObject != null) _indexesInUse.Add(rIndex);

        return newObject;
    }

    /// <summary>
    /// Similar to the other overload of Spawn(...), but with the option to specify a transform for the spawned object to inherit from.
    /// <para></para>
    /// This function does not reduce the pool's total size or replaces objects in game, in the other hand it designates a new index as "in use"
    /// within the pool so it can't be re-spawned until it has been despawned and therefore being no longer "in use" because of its index.
    /// </summary>
    /// <param name="initialPosition">Initial position of the spawned object.</param>
    /// <param name="initialRotation">Initial rotation of the spawned object.</param>
    /// <param name="initialParent">The initial parent of the object. When unspecified the object will be parented under the pool.</param>
    /// <param name="enableObject">When true, the now activated game object is also activated in the hierarchy.</param>
    /// <returns>The spawned pooled object.</returns>
    public GameObject Spawn(Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, bool enableObject = true)
    {
        int rIndex = 0;
        GameObject newObject = Spawn(out rIndex, initialPosition, initialRotation, initialParent, enableObject);

        if (newObject != null) _indexesInUse.Add(rIndex);

        return newObject;
    }

    /// <summary>
    /// Spawns an existent instance of the pool's initialized object after "spawnTimer" seconds have been surpassed.
    /// <para></para>
    /// This function does not reduce the pool's total size or replaces objects in game, in the other hand it designates a new index as "in use"
    /// within the pool so it can't be re-spawned until it has been despawned and therefore being no longer "in use" because of its index,
    /// even if the delayed spawn timer hasn't ended.
    /// </summary>
    /// <param name="spawnTimer">Time until the game object is spawned.</param>
    /// <param name="parentTransformIsUnspecified">
    /// When set to true, the spawned game object is added to the pool's transform as a child.
    /// <para></para>
    /// Otherwise the game object inherits no parent transform.
    /// </param>
    /// <param name="cancelSpawnCondition">When specified, the game object will not spawn if the condition is met.</param>
    /// <returns>The to-be spawned gameobject.</returns>
    public GameObject DelayedSpawn(float spawnTimer, bool parentTransformIsUnspecified = true, Func<bool> cancelSpawnCondition = null)
    {
        int rIndex = 0;
        // The object is taken inactive and reserved at once, so it stays out of reach of other
        // spawns while the timer runs.
        GameObject newObject = Spawn(out rIndex, false, parentTransformIsUnspecified);
        if (newObject == null) return null;
        _indexesInUse.Add(rIndex);

        StartCoroutine(IEDelayedSpawnSetActive(newObject, spawnTimer, cancelSpawnCondition));

        return newObject;
    }

    /// <summary>
    /// Same as the other overload of DelayedSpawn(...).
    /// <para></para>
    /// However it allows to specify a parent transform for the spawned game object.
    /// </summary>
    /// <param name="spawnTimer">Time until the game object is spawned.</param>
    /// <param name="initialPosition">The initial position of the spawned object.</param>
    /// <param name="initialRotation">The initial rotation of the spawned object.</param>
    /// <param name="initialParent">The initial parent of the object. When unspecified the object will be parented under the pool.</param>
    /// <param name="cancelSpawnCondition">When specified, the game object will not spawn if the condition is met.</param>
    /// <returns>The to-be spawned gameobject.</returns>
    public GameObject DelayedSpawn(float spawnTimer, Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, Func<bool> cancelSpawnCondition = null)
    {
        int rIndex = 0;
        GameObject newObject = Spawn(out rIndex, initialPosition, initialRotation, initialParent, false);
        if (newObject == null) return null;
        _indexesInUse.Add(rIndex);

        StartCoroutine(IEDelayedSpawnSetActive(newObject, spawnTimer, cancelSpawnCondition));

        return newObject;
    }

    /// <summary>
    /// Despawns a pooled gameObject of the pool.
    /// <para></para>
    /// Despawning means, deactivating the state of an object, therefore its gameobject in game is disabled, while the in-game object instance of it is still alive maintaining its values in memory.
    /// </summary>
    /// <param name="toDespawn">The object that will be despawned.</param>
    public void Despawn(GameObject toDespawn)
    {
        // Despawn expects an APooledObject on the object; its PoolIndex addresses pooledObjects
        // directly, so a stale index would deactivate a different instance.
        if (toDespawn == null) return;
        APooledObject pooledObject = toDespawn.GetComponent<APooledObject>();

        //Deactivates pooled object when ended script execution
            pooledObjects[pooledObject.PoolIndex].SetActive(false);
            _indexesInUse.Remove(pooledObject.PoolIndex);

        //Ensures the pooled object is back to the pool transform.
        Transform rObjT = toDespawn.transform;
        // Objects spawned under another parent are moved back here so the pool keeps holding all
        // of its instances.
        if (rObjT.parent != poolTransform) rObjT.SetParent(poolTransform);
    }


    /// <summary>
    /// Destroys an object of the pool.
    /// <para></para>
    /// Destroying means actually removing the instance of an object, the object gets deleted, no comeback;
    /// therefore modifing stored references in other classes.
    /// </summary>
    /// <param name="toDestroy">GameObject to destroy.</param>
    public void Destroy(GameObject toDestroy)
    {
        if (toDestroy == null) return;
        // Deactivated first because UnityEngine.Object.Destroy takes effect later in the frame;
        // the null slot left in pooledObjects and its reservation are removed by the next Spawn.
        toDestroy.SetActive(false);

        //Finds the object in the pool and destroys it.
        foreach (GameObject pooledObject in pooledObjects)
        {
            // Returns after the first match; the list entry stays and turns null once Unity
            // destroys it.
            if (pooledObject.Equals(toDestroy))
            {
                UnityEngine.Object.Destroy(pooledObject);
                return;
            }
        }
    }

    /// <summary>
    /// Replaces the pooled object type to use and the new pool size.
    /// <para></para>
    /// <include file="ObjectPoolDocs.xml" path='docs/members[@name="objectpool"]/ReplacePooledObjectType/*'/>
    /// </summary>
    /// <param name="newPooledObject">The new pooled object entity.</param>
    /// <param name="newPoolSize">The new initial amount of instances this pool will create for use.</param>
    public void ReplacePooledObjectType(GameObject newPooledObject, int newPoolSize = -1)
    {
        if (newPooledObject == null) return;

        // The old instances are destroyed and the list cleared before the new type is pooled, so
        // indexes restart from 0.
        DestroyPool();
        InitializePool(newPooledObject, newPoolSize);
    }

    /// <summary>
    /// Destroys all objects in this pool.
    /// </summary>
    public void DestroyPool()
    {
        foreach (GameObject pooledObject in pooledObjects)
        {
            UnityEngine.Object.Destroy(pooledObject);
        }

        // Reservations go with the instances, so the indexes of a new pool start free.
        _indexesInUse.Clear();
        pooledObjects.Clear();
    }

    /// <summary>
    /// Adds new pooled objects by the specified size increment.
    /// <para></para>
    /// Function stops when targetAmount is surpassed.
    /// </summary>
    /// <param name="targetAmount">Amount of pooled game objects the pool will have after all the incremental are done.</param>
    /// <param name="incrementSize">Amount of pooled game objects to add per iteration/offset.</param>
    /// <param name="poolingOffset">Intervals of time passing between object poolings.</param>
    /// <param name="createTargetAmount">When checked, incrementSize will be added to the current pooled game objects until reaching targetAmount.</param>
    public void GraduallyIncreasePool(int targetAmount, int incrementSize, float poolingOffset, bool createTargetAmount = false)
    {
        // With createTargetAmount, targetAmount counts as extra objects: 4 existing and a target
        // of 10 gives a goal of 14.
        StartCoroutine(IEGraduallyIncreasePool(createTargetAmount ? pooledObjects.Count + targetAmount : targetAmount, incrementSize, poolingOffset));
    }
    #endregion

    /// <summary>
    /// Initializes all pooled objects that haven't been created yet.
    /// </summary>
    public void Init()
    {
        InitValues();
        InitializePool();
    }

    private void OnNullReferenceIsDeleted(int rDeletedIndex)
    {
        if (NullReferenceIsDeleted != null)
        {
            NullReferenceIsDeleted.Invoke(this, new NullReferenceIsDeletedEventArgs(rDeletedIndex));
        }
    }

    #region IEnumerators
    private IEnumerator IEInitializePool(int targetPoolSize = -1)
    {
        switch (settings.preLoadOptions)
        {
            case ObjectPoolSettingsSO.PreLoadOptions.AllAtOnce:
                // A targetPoolSize of 0 or less falls back to initialPoolSize; IncreasePoolSize
                // may return null once the size limit is hit, so the loop can add fewer.
                for (int i = 0; i < (targetPoolSize <= 0 ? settings.initialPoolSize : targetPoolSize); i++)
                    IncreasePoolSize();
                break;
            case ObjectPoolSettingsSO.PreLoadOptions.Gradually:
                // The Gradually paths ignore targetPoolSize and always aim for initialPoolSize.
                GraduallyIncreasePool(settings.initialPoolSize, settings.graduallyIncreasePoolSettingsSO.batchSize, settings.graduallyIncreasePoolSettingsSO.timeBetweenBatchSpawn, settings.graduallyIncreasePoolSettingsSO.createOnlyUntilTargetAmount);
                break;
            case ObjectPoolSettingsSO.PreLoadOptions.AllAtOnceAfterTime:
                yield return new WaitForSeconds(settings.preLoadWaitTimer);

                for (int i = 0; i < (targetPoolSize <= 0 ? settings.initialPoolSize : targetPoolSize); i++)
                    IncreasePoolSize();
                break;
            case ObjectPoolSettingsSO.PreLoadOptions.GraduallyAfterTime:
                yield return new WaitForSeconds(settings.preLoadWaitTimer);
                GraduallyIncreasePool(settings.initialPoolSize, settings.graduallyIncreasePoolSettingsSO.batchSize, settings.graduallyIncreasePoolSettingsSO.timeBetweenBatchSpawn, settings.graduallyIncreasePoolSettingsSO.createOnlyUntilTargetAmount);
                break;
        }

        // Pads the coroutine so the AllAtOnce and Gradually branches still return a valid
        // iterator.
        yield return null;
    }

    private IEnumerator IEDelayedSpawnSetActive(GameObject reservedGameObject, float timer, Func<bool> cancelSpawnCondition = null)
    {
        yield return new WaitForSeconds(timer);

        // A cancelled spawn goes through the object's own Despawn, which releases the index
        // reserved by DelayedSpawn.
        if (cancelSpawnCondition == null || !cancelSpawnCondition())
        {
            reservedGameObject.SetActive(true);
        }
        else reservedGameObject.GetComponent<APooledObject>().Despawn();
    }

    /// <summary>
    /// Each batch is added directly; going through InitializePool would read the Gradually preload
    /// option again and start a new gradual increase per batch, without end.
    /// </summary>
    private IEnumerator IEGraduallyIncreasePool(int targetAmount, int incrementSize, float poolingOffset)
    {
        while (targetAmount > pooledObjects.Count)
        {
            // The last batch is trimmed to reach the target exactly: target 10, count 8, increment
            // 5 gives 2.
            for (int i = pooledObjects.Count + incrementSize > targetAmount ? targetAmount - pooledObjects.Count : incrementSize; i > 0; i--) IncreasePoolSize();
            yield return new WaitForSeconds(poolingOffset);
        }
    }
    #endregion

    /// <summary>
    /// Initializes the pool by reading the in-inspector defined settings.
    /// <para>Or, by creating a new n-amount of instances of pooledObject.</para>
    /// </summary>
    /// <param name="newPooledObject">New object the pool will use, to which it will take all the settings values.</param>
    /// <param name="targetPoolSize">Target pool amount, it takes priority over the pool size setting.</param>
    private void InitializePool(GameObject newPooledObject = null, int targetPoolSize = -1)
    {
        if (newPooledObject != null) pooledObject = newPooledObject;
        // A pool with neither an object nor a settings object is left uninitialised instead of
        // failing.
        if (pooledObject == null)
        {
            if (settings == null || settings.pooledObject == null)
                return;
        }
        pooledObject = pooledObject == null ? settings.pooledObject : pooledObject;
        StartCoroutine(IEInitializePool(targetPoolSize));
    }

    /// <summary>
    /// Instantiates a new object of pooledObject, adds it to the collection (pooledObjects) and returns its reference.
    /// </summary>
    /// <param name="enableObject">When true, object is spawned enabled.</param>
    /// <returns>Reference of the newly created object (pooledObject prefab + sets index).</returns>
    private GameObject IncreasePoolSize(bool enableObject = false, bool parentTransformIsUnscpecified = true)
    {
        // OnlyInitialBatch caps the pool at initialPoolSize and PreDefinedMax at maxPoolSize; a
        // capped call returns null.
        if ((settings.maxPoolSizeOption == ObjectPoolSettingsSO.PoolSizeOptions.IndefiniteMax)
            || (settings.maxPoolSizeOption == ObjectPoolSettingsSO.PoolSizeOptions.PreDefinedMax && pooledObjects.Count < settings.maxPoolSize)
            || (settings.maxPoolSizeOption == ObjectPoolSettingsSO.PoolSizeOptions.OnlyInitialBatch && pooledObjects.Count < settings.initialPoolSize))
        {
            GameObject newObject = Instantiate(pooledObject);
            APooledObject pooledComponent = newObject.GetComponent<APooledObject>();
            // The new instance's index is the list count before Add, so it matches its future
            // position in pooledObjects.
            pooledComponent.SetPool(this, pooledObjects.Count);
            // Instances subscribe here so they can move their stored index down when an earlier
            // null slot is removed.
            NullReferenceIsDeleted += pooledComponent.UpdateIndex;

            SakuraSceneManager.NewSceneHasBeenLoaded += pooledComponent.OnSceneChange;

            newObject.SetActive(enableObject);
            if (parentTransformIsUnscpecified) newObject.transform.SetParent(poolTransform);
            pooledObjects.Add(newObject);
            return newObject;
        }
        else return null;
    }

    /// <summary>
    /// Spawns an existing object of the pool if the list contains any that aren't in use, else it creates a new one and enables it.
    /// </summary>
    /// <param name="index">Index of the spawned object was located at.</param>
    /// <param name="enableObject">When checked the spawned game object is enabled in the hierarchy.</param>
    /// <returns>The spawned object.</returns>
    private GameObject Spawn(out int index, bool enableObject = true, bool parentTransformIsUnscpecified = true)
    {
        GameObject newObject = null;
        HashSet<int> nullIndexes = new HashSet<int>();

        //Find an object that isn't in use
        bool reuseObject = false;
        int tempPoolIndex = 0;
        // Scanning from the end lets null slots collect and makes the most recently added free
        // object the first choice.
        for (int i = pooledObjects.Count - 1; i >= 0 ; i--)
        {
            newObject = pooledObjects[i];

            if(newObject == null)
            {
                nullIndexes.Add(i); //Re-use within the pool will remove this element and add a new one, regardless.
            }
            else if (!newObject.activeInHierarchy && !_indexesInUse.Contains(i))
            {
                tempPoolIndex = i;
                reuseObject = true;
                break;
            }
        }

        // Null indexes were gathered in descending order, so removing them one after another never
        // shifts an index not yet removed.
        foreach (var index_i in nullIndexes)
        {
            pooledObjects.RemoveAt(index_i);
            // The slot's reservation goes with it; those after it move down with their objects.
            _indexesInUse = new HashSet<int>(_indexesInUse.Where(i => i != index_i).Select(i => i > index_i ? i - 1 : i));

            //When an instance that's null is removed, the instances after it need to update their pool index.
            if (index_i < tempPoolIndex) tempPoolIndex--;

            OnNullReferenceIsDeleted(index_i);
        }

        if (reuseObject)
        {
            Transform newObjectT = newObject.transform;
            if(parentTransformIsUnscpecified)
            {
                if (newObjectT.parent == null || newObjectT.parent != poolTransform) newObjectT.SetParent(poolTransform);
            }
            newObject.SetActive(enableObject);

            index = tempPoolIndex;
            return newObject;
        }
        //If pool size limit hasn' been reached, then create a new one
        else
        {
            GameObject returnObject = IncreasePoolSize(enableObject, parentTransformIsUnscpecified);
            // Correct only when IncreasePoolSize added an element; once the size cap is reached
            // the index is that of the last existing object and the returned object is null.
            index = pooledObjects.Count - 1;
            return returnObject;
        }
    }

    private GameObject Spawn(out int index, Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, bool enableObject = true)
    {
        // Spawned inactive so position and rotation are set before it shows; it is parented to the
        // pool only when no parent was given.
        GameObject newObject = Spawn(out index, false, initialParent == null);
        if (newObject == null) return null;
        if (initialParent != null) newObject.transform.SetParent(initialParent);

        newObject.transform.position = initialPosition;
        newObject.transform.rotation = initialRotation;
        newObject.SetActive(enableObject);

        return newObject;
    }

    private void InitValues()
    {
        if (pooledObject == null && settings != null && settings.pooledObject) pooledObject = settings.pooledObject;
        if (pooledObjects == null) pooledObjects = new List<GameObject>();
    }

    #region Monobehaviour Callbacks
    private void Awake()
    {
        _indexesInUse = new HashSet<int>();
        // This assignment happens before Start calls Init, so created instances are parented under
        // the pool.
        poolTransform = gameObject.transform;
    }

    private void Start()
    {
        //Manual pooling initialization
        //Will pool automatically when requested using ObjectPoolManager
        if (pooledObject == null && settings != null) Init();
    }
    #endregion

    public class NullReferenceIsDeletedEventArgs : EventArgs
    {
        public readonly int deletedIndex;

        /// <summary>
        /// The index that was removed; listeners shift any index greater than it.
        /// </summary>
        public NullReferenceIsDeletedEventArgs(int deletedIndex) => this.deletedIndex = deletedIndex;
    }

}
