/*
 * Declares spawners keyed by item settings and by destructible settings, plus a single spawner for
 * item glows.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IItemsManager {

	Dictionary<ItemSO, ObjectSpawner> ItemSpawners{ get; }
	Dictionary<DestructibleSO, ObjectSpawner> DestructibleSpawners{ get; }
	ObjectSpawner ItemGlow{get;}

}
