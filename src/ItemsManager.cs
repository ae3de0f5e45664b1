using Sakura;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one spawner per item or destructible asset, created lazily on first request.
/// </summary>
public class ItemsManager : Singleton<ItemsManager>, IItemsManager
{
    [SerializeField]
    private ObjectSpawner _itemGlow;
    private Dictionary<ItemSO, ObjectSpawner> _itemSpawners = new Dictionary<ItemSO, ObjectSpawner>();
    private Dictionary<DestructibleSO, ObjectSpawner> _destructibleSpawners = new Dictionary<DestructibleSO, ObjectSpawner>();

    public Dictionary<ItemSO, ObjectSpawner> ItemSpawners { get { return _itemSpawners; } set { _itemSpawners = value; } }
    public Dictionary<DestructibleSO, ObjectSpawner> DestructibleSpawners { get { return _destructibleSpawners; } set { _destructibleSpawners = value; } }
    public ObjectSpawner ItemGlow { get; private set; }

    /// <summary>
    /// Returns the cached spawner for this asset or creates and stores one; repeated calls for the
    /// same asset share a pool.
    /// </summary>
    public ObjectSpawner TryToGetDestructibleSpawner(DestructibleSO itemToGet)
    {
        ObjectSpawner spawner;

        // Try to get an existing spawner.
        if (DestructibleSpawners.TryGetValue(itemToGet, out spawner))
        {
            return spawner;
        }

        // No spawner was found for the item requested so a new one is added.
        spawner = new ObjectSpawner(itemToGet.destructible.gameObject);
        // Add cannot throw here, since TryGetValue just reported the key absent.
        DestructibleSpawners.Add(itemToGet, spawner);

        return spawner;
    }

    /// <summary>
    /// Same lazy lookup as for destructibles, keyed by item asset.
    /// </summary>
    public ObjectSpawner TryToGetItemSpawner(ItemSO itemToGet)
    {
        ObjectSpawner spawner;

        // Try to get an existing spawner.
        if (ItemSpawners.TryGetValue(itemToGet, out spawner))
        {
            return spawner;
        }

        // No spawner was found for the item requested so a new one is added.
        spawner = new ObjectSpawner(itemToGet.item.gameObject);
        ItemSpawners.Add(itemToGet, spawner);

        return spawner;
    }

    private void Awake()
    {
        // Exposes the serialized glow spawner through the public property; it is null until Awake
        // runs.
        ItemGlow = _itemGlow;
        ItemSpawners = _itemSpawners;
        DestructibleSpawners = _destructibleSpawners;
    }
}
