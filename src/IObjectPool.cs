/*
 * Declares a GameObject pool. It spawns objects immediately or after a timer, optionally at a
 * given position, rotation and parent, and a delayed spawn takes an optional Func<bool> cancel
 * condition. Objects are despawned back to the pool or destroyed. The pool can swap its pooled
 * type, grow gradually or be torn down.
 */
using UnityEngine;

public interface IObjectPool {

	GameObject Spawn(bool enableObject = true, bool parentTransformIsUnscpecified = true);
	GameObject Spawn(Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, bool enableObject = true);
	GameObject DelayedSpawn(float spawnTimer, bool parentTransformIsUnspecified = true, System.Func<bool> cancelSpawnCondition = null);
	GameObject DelayedSpawn(float spawnTimer, Vector3 initialPosition, Quaternion initialRotation, Transform initialParent = null, System.Func<bool> cancelSpawnCondition = null);
	void Despawn(GameObject toDespawn);
	Transform PoolTransform { get; }
	void Destroy(GameObject toDestroy);
	void ReplacePooledObjectType(GameObject newPooledObject, int newPoolSize = - 1);
	void DestroyPool();
	void GraduallyIncreasePool(int targetAmount, int incrementSize, float poolingOffset, bool createTargetAmount = false);
	void Init();

}
