using System.Collections.Generic;
using UnityEngine;
using Sakura;
using Rotorz.Extras.Collections;
using Polenter.Serialization;

/// <summary>
/// Has unrestricted access to all the object pools of the game.
/// <para>Handles pool creation, reutilization of objects and destruction.</para>
/// </summary>
public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    /// <summary>
    /// OrderedDictionary of every single pool in the game. (object prefab is used as the key value and the pool as the value)
    /// </summary>
    public OrderedDictionary_GameObject_ObjectPool allObjectPools;

    /// <summary>
    /// Default settings that will be implemented to runtime created pools.
    /// </summary>
    [Tooltip("Default settings that will be implemented to runtime created pools.")]
    public ObjectPoolSettingsSO defaultSettings;

    /// <summary>
    /// Every settings entry here gets its own pool in Awake.
    /// </summary>
    [HideInInspector]
    public List<ObjectPoolSettingsSO> preLoadedPools = new List<ObjectPoolSettingsSO>();

    /// <summary>
    /// False as soon as any key prefab lacks an APooledObject component.
    /// </summary>
    public bool Debug_DoAllPoolsHaveValidGameObjects
    {
        get
        {
            foreach (GameObject pool in allObjectPools.Keys)
            {
                if (pool.GetComponent<APooledObject>() == null) return false;
            }
            return true;
        }
    }

    public ObjectPool FindPrefabPool(GameObject toFindPoolOf)
    {
        // Prefabs without APooledObject are refused, since a pool needs that component to track
        // indexes.
        if (toFindPoolOf.GetComponent<APooledObject>() == null) return null;

        ObjectPool foundPool;
        if (allObjectPools.TryGetValue(toFindPoolOf, out foundPool)) return foundPool;
        else
        {
            CreatePool(toFindPoolOf);
            // CreatePool adds nothing when the prefab is already a key, so this lookup finds the
            // pool that was just created.
            allObjectPools.TryGetValue(toFindPoolOf, out foundPool);
            return foundPool;
        }
    }

    /// <summary>
    /// Creates a new pooled game object and names it based on its settings.
    /// <para></para>
    /// Note: This is used if using pre-defined settings instead of manually wanting to create them in editor.
    /// </summary>
    /// <param name="settingsToUse">Serialized data structure used to set units settings.</param>
    public void CreatePool(ObjectPoolSettingsSO settingsToUse)
    {
        CreatePool((GameObject)null, settingsToUse);
    }


    public void CreatePool(APooledObject newPooledObject, ObjectPoolSettingsSO settingsToUse = null)
    {
        CreatePool(newPooledObject != null ? newPooledObject.gameObject : null, settingsToUse);
    }
    /// <summary>
    /// Creates a new pooled game object, adds it to the pools collection and initializes it.
    /// </summary>
    /// <param name="newPooledObject">Prefab to be used in the pool.</param>
    /// <param name="settingsToUse">When specified, uses the settings of the specified newPooledObject.</param>
    public void CreatePool(GameObject newPooledObject, ObjectPoolSettingsSO settingsToUse = null)
    {
        //Correct data input
        if (newPooledObject == null)
        {
            if (settingsToUse == null || settingsToUse.pooledObject == null)
                return;
        }
        // One pool per prefab; creating a second pool for the same key is skipped without any
        // error.
        if (allObjectPools.ContainsKey(newPooledObject != null ? newPooledObject : settingsToUse.pooledObject)) return;

        //ObjectPool Setup
        GameObject newPool = new GameObject();
        // The pool's holder object is kept across scene loads, and its instances stay parented
        // under it.
        newPool.AddComponent<ScenePersistentGameObject>();
        ObjectPool poolToCreate = newPool.AddComponent<ObjectPool>();
        poolToCreate.pooledObject = (newPooledObject != null ? newPooledObject : settingsToUse.pooledObject);
        poolToCreate.settings = settingsToUse != null ? settingsToUse : defaultSettings;

        // Init runs before the pool is in the dictionary, so a lookup during it would not find
        // this pool.
        poolToCreate.Init();

        //Adds new object pool to dictionary for easy access.
        allObjectPools.Add(poolToCreate.pooledObject, poolToCreate);
    }

    private void PreLoadPools()
    {
        foreach (ObjectPoolSettingsSO poolSO in preLoadedPools)
        {
            CreatePool(poolSO);
        }
    }

    private void Awake()
    {
        PreLoadPools();
    }
}
