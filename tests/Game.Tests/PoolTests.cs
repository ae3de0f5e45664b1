/*
 * Checks the object pools, both as level 4 uses them for its enemies and through pools built here
 * from ObjectPoolSettingsSO instances. The prefabs for those pools come from
 * EngineHost.CreatePrefab. A pool is registered with ObjectPoolManager.CreatePool and found again
 * by prefab name, so each test reads the same pool the game uses. The tests count pooledObjects
 * after spawns, despawns, destroys and waits. That checks reuse, gradual growth, size limits and
 * what stays active after quitting a level.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PoolTests
	{
		/// <summary>
		/// Quits from a running level. The string is split on '|' into separate commands, and the
		/// waits let menu transitions and the scene change finish.
		/// </summary>
		const string Quit = "press Pause|wait 1|press Quit|wait 1|press Yes|wait 3";

		[Fact]
		public void DefeatedEnemiesComeBackFromThePoolAndQuittingLeavesNoLevelObjectActive()
		{
			var session = Play.StartLevel(4);
			string level = null, menu = null;
			int defeated = 0;
			var errors = Play.Capture(() =>
			{
				// Forty attack taps on the right side, each followed by 0.2 s, give eight seconds
				// of fighting.
				for (int i = 0; i < 40; i++)
					session.Run("tap 0.8 0.5", "wait 0.2");
				level = session.Run("screen");
				defeated = LevelManager.Instance.SpawnedEnemiesInfo.DefeatedEnemies;
				menu = session.Run(Quit.Split('|').Append("screen").ToArray());
			}).errors;

			var thugs = Pool("Thug").pooledObjects;
			// Each spawned thug is either defeated or still on screen, so the sum counts spawns.
			// With 4 defeated and 2 alive that is 6 spawns, which must be served by at most 5
			// pooled thugs, proving reuse.
			var spawned = defeated + Regex.Matches(level, "enemy Thug").Count;
			Assert.True(defeated >= 3);
			Assert.True(thugs.Count < spawned, thugs.Count + " thugs pooled for " + spawned + " spawned");
			Assert.Contains("enemy Thug(Clone)", level);
			Assert.Contains("menus: Main Menu", menu);
			Assert.DoesNotContain("enemy ", menu);
			// FindObjectsOfType returns only active objects. After quitting, each active object
			// that still belongs to a pool must be a PooledSpriteRenderer, so an enemy left active
			// would fail here.
			Assert.All(UnityEngine.Object.FindObjectsOfType<APooledObject>().Where(o => o.Pool != null), o => Assert.IsType<PooledSpriteRenderer>(o));
			Assert.Equal("", errors);
		}

		[Fact]
		public void AGradualPoolAddsOneBatchPerIntervalUpToItsSizeAndGrowsByOneWhenAllAreInUse()
		{
			var session = Play.Start();
			// A gradual preload with an initial size of 3 and half a second between batches.
			var settings = ScriptableObject.CreateInstance<ObjectPoolSettingsSO>();
			settings.preLoadOptions = ObjectPoolSettingsSO.PreLoadOptions.Gradually;
			settings.initialPoolSize = 3;
			settings.graduallyIncreasePoolSettingsSO = ScriptableObject.CreateInstance<GraduallyIncreasePoolSettingsSO>();
			settings.graduallyIncreasePoolSettingsSO.timeBetweenBatchSpawn = 0.5f;
			settings.pooledObject = EngineHost.CreatePrefab(() => new GameObject("Spark").AddComponent<PooledObject>().gameObject);
			ObjectPoolManager.Instance.CreatePool(settings);
			var pool = Pool("Spark");

			// Right after creation one object exists. After 0.6 s a second batch has come, and
			// after two more seconds growth stops at the initial size of 3.
			Assert.Single(pool.pooledObjects);
			session.Run("wait 0.6");
			Assert.Equal(2, pool.pooledObjects.Count);
			session.Run("wait 2");
			Assert.Equal(3, pool.pooledObjects.Count);
			// Four spawns from three objects need one more object, so the pool grows by exactly
			// one.
			for (int i = 0; i < 4; i++)
				pool.Spawn();
			Assert.Equal(4, pool.pooledObjects.Count);
		}

		[Fact]
		public void APoolHandsOutEachFreeObjectOnceAfterSomeAreDestroyedOrItsTypeIsReplaced()
		{
			var session = Play.Start();
			var pool = NewPool("Spark", ObjectPoolSettingsSO.PoolSizeOptions.IndefiniteMax);

			// A delayed spawn holds one object for five seconds. After another object is
			// destroyed, neither of the next two spawns may return the held one.
			var pending = pool.DelayedSpawn(5);
			pool.Destroy(pool.pooledObjects[1]);
			session.Run("wait 0.1");
			Assert.DoesNotContain(pending, new[] { pool.Spawn(), pool.Spawn() });

			// After the type is replaced with Ember at size 3, three spawns must leave exactly
			// three objects in the pool.
			pool.ReplacePooledObjectType(Prefab("Ember"), 3);
			for (int i = 0; i < 3; i++)
				pool.Spawn();
			Assert.Equal(3, pool.pooledObjects.Count);

			// ToList takes a copy, so the loop does not walk pooledObjects while Despawn acts on
			// the pool.
			pool.pooledObjects.ToList().ForEach(pool.Despawn);
			// After a destroy, a despawn and a gradual increase call, three spawns must still be
			// served by exactly three objects.
			pool.Destroy(pool.Spawn());
			session.Run("wait 0.1");
			pool.Despawn(pool.Spawn());
			pool.GraduallyIncreasePool(1, 1, 0, true);
			for (int i = 0; i < 3; i++)
				pool.Spawn();
			Assert.Equal(3, pool.pooledObjects.Count);
		}

		[Fact]
		public void AFullPoolAnswersEverySpawnWithNullWithoutAnError()
		{
			var session = Play.Start();
			// OnlyInitialBatch caps the pool at its three initial objects, and the loop puts all
			// of them in use.
			var pool = NewPool("Spark", ObjectPoolSettingsSO.PoolSizeOptions.OnlyInitialBatch);
			for (int i = 0; i < 3; i++)
				pool.Spawn();

			var errors = Play.Capture(() =>
			{
				// With nothing free, both spawn forms return null. The delayed one must also pass
				// its 0.1 s without writing an error.
				Assert.Null(pool.Spawn(Vector3.zero, Quaternion.identity));
				Assert.Null(pool.DelayedSpawn(0.1f));
				session.Run("wait 0.2");
			}).errors;
			Assert.Equal("", errors);
		}

		[Fact]
		public void EnemiesAliveWhenTheLevelIsQuitAreHandedBackAndReusedNextTime()
		{
			var session = Play.StartLevel(4);
			session.Run("wait 3");
			// Three enemies are alive after three seconds; they are recorded together with the
			// pool size before quitting.
			var alive = UnityEngine.Object.FindObjectsOfType<Enemy>().Select(e => e.gameObject).ToList();
			var pooled = Pool("Thug").pooledObjects.Count;

			session.Run(Quit.Split('|'));
			session.Run("press Play", "wait 1", "press Level4", "wait 2", "tap 0.8 0.5", "wait 4");

			var again = UnityEngine.Object.FindObjectsOfType<Enemy>().Select(e => e.gameObject).ToList();
			Assert.Equal(3, alive.Count);
			Assert.Equal(3, again.Count);
			// After level 4 is replayed, each enemy must be one of the same GameObjects, and the
			// pool must not have grown.
			Assert.All(again, e => Assert.Contains(e, alive));
			Assert.Equal(pooled, Pool("Thug").pooledObjects.Count);
		}

		/// <summary>
		/// Builds and registers a pool of three objects of a new prefab with the given size option,
		/// keeping the default preload option.
		/// </summary>
		static ObjectPool NewPool(string prefab, ObjectPoolSettingsSO.PoolSizeOptions sizeOption)
		{
			var settings = ScriptableObject.CreateInstance<ObjectPoolSettingsSO>();
			settings.maxPoolSizeOption = sizeOption;
			settings.initialPoolSize = 3;
			settings.pooledObject = Prefab(prefab);
			ObjectPoolManager.Instance.CreatePool(settings);
			return Pool(prefab);
		}

		static GameObject Prefab(string name)
		{
			return EngineHost.CreatePrefab(() => new GameObject(name).AddComponent<PooledObject>().gameObject);
		}

		/// <summary>
		/// Finds a registered pool by its prefab's name. First throws if no name matches, and the
		/// first match wins if two prefabs share a name.
		/// </summary>
		static ObjectPool Pool(string prefab)
		{
			var pools = ObjectPoolManager.Instance.allObjectPools;
			return pools[pools.Keys.First(k => k.name == prefab)];
		}
	}
}
