/*
 * Drops item boxes. Each drop picks an unlocked crate by weight, spawns its Destructible at a
 * random point of the level area and gives it an item drawn from that crate. A coroutine started
 * in Start tests at a cached interval whether to drop, either by chance or because enemy progress
 * is ahead of the boxes already dropped, and keeps going while boxes remain or the level is
 * Endless. On Endless levels LevelManager calls AttemptToChangeItemSpawnChance after kills, which
 * shifts the chance and interval and rebuilds the cached wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sakura;
using UnityEngine;

public class ItemSpawner : CustomMonoBehaviour
{

	#region constants
	private const float REQUIRED_INITIAL_PROGRESS_TO_SPAWN = 0.2f;
	#endregion
	#region inspector
	[Range(0, 20)]
	[Tooltip("Determines the total amount of item boxes that will be dropped throughout the level.\n\nThis value will be ignored on endless levels.")]
	public int totalToSpawn;
	[HideInInspector][SerializeField]
	public List<CrateEntry> crateList;

	[Range(0.0f, 1.0f)]
	[Tooltip("Random chance that when randomItemBoxAttemptTimer seconds have passed an item will be spawned.")]
	public float randomItemBoxSpawnChanceOnTimer = 0.2f;
	[Tooltip("Time that has to pass before it is attempted to spawn a GraffitiSpawn with a randomItemBoxSpawnChanceOnTimer chance.")]
	public float randomItemBoxAttemptTimer = 5f;

	[HideInInspector]
	public List<EndlessOption> endlessOptions;

	[Header("Endless Settings")]
	[Tooltip("Determines the minimum and maximum spawn chance of spawning a box that can be set on runtime during an ENDLESS LEVEL.")]
	[RangedFloat(0f, 1f)]
	public RangedFloat endlessAllowedSpawnChanceRanges = new RangedFloat(.01f, 1f);
	#endregion

	#region attributes
	private int _remainingToSpawn;
	private WaitForSeconds _randomSpawnAttemptWfs;
	#endregion

	#region properties
	public float TotalCrateWeight
	{
		get
		{
			float total = 0;
			foreach (CrateEntry entry in crateList)
			{
				if (entry.toSpawn.destructible.unlocked.SimulatedLocalValue)
				{
					total += entry.RealWeight;
				}
			}
			return total;
		}
	}
	private CrateSO RandomCrate
	{
		get
		{
			// Same weighted walk as CrateSO.RandomItem, over unlocked crates only: with weights 1
			// and 3 and a draw of 2.5, it leaves 1.5 and then -1.5, so the second crate is picked.
			float randomNumber = UnityEngine.Random.Range(0, TotalCrateWeight);
			CrateEntry entryToConsider = null;


			foreach (CrateEntry entry in crateList)
			{
				if (!entry.toSpawn.destructible.unlocked.SimulatedLocalValue){
					continue;
				}

				randomNumber -= entry.RealWeight;

				if (randomNumber <= 0)
				{
					entryToConsider = entry;
					break;
				}
			}

			return entryToConsider != null ? entryToConsider.toSpawn : null;
		}
	}
	private float ProgressSpawnRatio
	{
		get
		{
			// Progress share per box: with 5 boxes, each one is due after another 0.2 of progress.
			return 1f / this.totalToSpawn;
		}
	}
	private int TotalSpawned
	{
		get
		{
			return this.totalToSpawn - _remainingToSpawn;
		}
	}
	public float RandomItemBoxSpawnChanceOnTimer
	{
		get
		{
			return randomItemBoxSpawnChanceOnTimer;
		}
		set
		{
			// Every write, including the endless increases, is clamped to
			// endlessAllowedSpawnChanceRanges, which is 0.01 to 1 by default.
			randomItemBoxSpawnChanceOnTimer = Mathf.Clamp(value, endlessAllowedSpawnChanceRanges.min, endlessAllowedSpawnChanceRanges.max);
		}
	}
	#endregion

	#region methods
	private void Awake()
	{
		_remainingToSpawn = this.totalToSpawn;
		// The wait is built here, and again whenever the endless options change
		// randomItemBoxAttemptTimer.
		_randomSpawnAttemptWfs = new WaitForSeconds(this.randomItemBoxAttemptTimer);
	}

	private void Start()
	{
		this.StartCoroutine(this.RandomlyAttemptToSpawnItemBoxes());

		Singleton<LevelManager>.Instance.ItemSpawner = this;
	}

	public void AttemptToChangeItemSpawnChance()
	{
		if (endlessOptions.Count <= 0)
		{
			return;
		}

		// Options that fire once are collected here and removed after the loop, because removing
		// from endlessOptions while iterating it would throw.
		HashSet<EndlessOption> toRemove = new HashSet<EndlessOption>();
		SpawnedEnemiesInformation info = Singleton<LevelManager>.Instance.SpawnedEnemiesInfo;

		foreach (EndlessOption endlessOption in endlessOptions)
		{
			// One-time options fire only when the kill count equals their threshold exactly, and
			// then leave the list.
			if (info.DefeatedEnemies == endlessOption.requiredAmountOfKills && endlessOption.progressionType == EndlessChange.EProgressionType.OneTimeChange)
			{
				toRemove.Add(endlessOption);
				RandomItemBoxSpawnChanceOnTimer += endlessOption.IncreaseSpawnChance;
				randomItemBoxAttemptTimer += endlessOption.increaseRandomSpawnTimer;
			}
			else if (endlessOption.progressionType == EndlessChange.EProgressionType.Repeatable && info.DefeatedEnemies > endlessOption.requiredAmountOfKills && (info.DefeatedEnemies - endlessOption.requiredAmountOfKills) % endlessOption.requiredAmountOfRepetitionKills == 0)
			{
				// Repeatable options fire each requiredAmountOfRepetitionKills past the threshold:
				// a threshold of 10 with a spacing of 3 fires at 13, 16 and 19. A spacing of zero
				// throws DivideByZeroException once kills pass the threshold.
				RandomItemBoxSpawnChanceOnTimer += endlessOption.IncreaseSpawnChance;
				randomItemBoxAttemptTimer += endlessOption.increaseRandomSpawnTimer;
			}
		}

		foreach (EndlessOption endlessOption in toRemove)
		{
			endlessOptions.Remove(endlessOption);
		}
		// Rebuilt on every call, so the coroutine's next wait uses the current
		// randomItemBoxAttemptTimer.
		_randomSpawnAttemptWfs = new WaitForSeconds(this.randomItemBoxAttemptTimer);
	}

	/// <summary>
	/// The count goes down even in endless mode, where it can go below zero. The item is spawned
	/// first and handed to the box, which holds it until the box is destroyed. While no crate is
	/// unlocked nothing spawns and the count is kept.
	/// </summary>
	public void SpawnOne()
	{
		if (TotalCrateWeight <= 0)
		{
			return;
		}
		_remainingToSpawn--;

		Vector3 randPoint = Singleton<LevelInformation>.Instance.LevelArea.RandomPointWithinFirstValidAreaInList;
		CrateSO crateSO = RandomCrate;

		ObjectSpawner destructibleSpawner = Singleton<ItemsManager>.Instance.TryToGetDestructibleSpawner(crateSO.destructible);
		ObjectSpawner itemSpawner = Singleton<ItemsManager>.Instance.TryToGetItemSpawner(crateSO.RandomItem);

		// ToDrop is set before the box is activated, so the box goes live already holding its
		// item.
		Destructible box = destructibleSpawner.Spawn(randPoint, Quaternion.identity, null, false).GetComponent<Destructible>();
		box.ToDrop = itemSpawner.Spawn(randPoint, Quaternion.identity, null, false).GetComponent<Item>();

		box.gameObject.SetActive(true);
	}

	private IEnumerator RandomlyAttemptToSpawnItemBoxes()
	{
		// Waits one frame, so the first check runs after Start has returned rather than inside its
		// StartCoroutine call.
		yield return null;

		while (_remainingToSpawn > 0 || Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.ToSpawnInfo.LevelType == EnemySpawnSO.ELevelType.Endless)
		{
			// No box drops while a Tutorial exists. Otherwise a drop needs either a chance roll or
			// the catch-up rule: with 5 boxes and 2 dropped, progress must be above 0.2 and at
			// least 0.4.
			if (Tutorial.Instance == null && (
				UnityEngine.Random.Range(0.0f, 1.0f) < randomItemBoxSpawnChanceOnTimer ||
				(Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.Progress > REQUIRED_INITIAL_PROGRESS_TO_SPAWN &&
				Singleton<LevelManager>.Instance.SpawnedEnemiesInfo.Progress >= (ProgressSpawnRatio * TotalSpawned))
				)
			) {
				SpawnOne();
			}

			yield return _randomSpawnAttemptWfs;
		}

		yield return null;
	}


	#endregion
}
