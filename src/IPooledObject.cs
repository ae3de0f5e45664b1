/*
 * Declares an object owned by a pool at an index, with spawn and despawn hooks and an event
 * handler for index updates.
 */
using UnityEngine;

public interface IPooledObject {

	int PoolIndex { get; set; }
	IObjectPool Pool {get; set;}
	void OnSpawn();
	void OnDespawn();
	void SetPool(IObjectPool pool, int poolIndex);
	void UpdateIndex(object sender, ObjectPool.NullReferenceIsDeletedEventArgs args);
	void Despawn();

}
