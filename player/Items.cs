using System.Collections.Generic;
using Sakura;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Crates and pickups: the crates the levels' item spawners drop (CrateSO with its DestructibleSO
	/// and the ItemSOs it may hold), the Destructible and Food prefabs, and the item glow.
	/// </summary>
	public static class Items
	{
		/// <summary>
		/// The metal crate's unlockable: locked (saved flag "Metal Crate unlocked") until an endless
		/// mission with it as clearReward unlocks it.
		/// </summary>
		public static DestructibleSO RewardCrate;

		static CrateSO woodenCrate, metalCrate;
		static GameObject glow;

		/// <summary>Once a session, after the hero settings (they make the weapon), before the scenes.</summary>
		public static void Build()
		{
			glow = Glow();
			var burger = Food("Burger", 10f, 0.1f);
			var sushi = Food("Sushi", 25f, 0.3f);
			var bat = Item("Bat", Combat.Weapon(), true);
			woodenCrate = Crate("Wooden Crate", 2f, true, (burger, 3f), (bat, 1f));
			metalCrate = Crate("Metal Crate", 4f, false, (sushi, 2f), (bat, 1f));
			RewardCrate = metalCrate.destructible;
		}

		/// <summary>The glow spawner as the inspector leaves it: its pool is found on first use.</summary>
		public static void SetUpManager(ItemsManager items)
		{
			Kit.Set(items, "_itemGlow", Kit.Spawner(glow));
		}

		/// <summary>
		/// The crates of a level: wooden ones, and metal ones once their reward unlocks them (three
		/// times rarer). Spawns are tried every few seconds, and forced as enemy progress runs ahead.
		/// </summary>
		public static void SetUpSpawner(ItemSpawner spawner, int total, float chance, float timer)
		{
			spawner.totalToSpawn = total;
			spawner.randomItemBoxSpawnChanceOnTimer = chance;
			spawner.randomItemBoxAttemptTimer = timer;
			spawner.crateList.Add(new CrateEntry { toSpawn = woodenCrate, weight = 3f });
			spawner.crateList.Add(new CrateEntry { toSpawn = metalCrate, weight = 1f });
		}

		static CrateSO Crate(string name, float hp, bool unlocked, params (ItemSO item, float weight)[] drops)
		{
			var audio = Kit.Asset<DestructibleAudioSO>(name + " Audio", a =>
			{
				a.SerializedOnHitClips = Kit.Asset<RandomAudioClipSO>(name + " Hit Sounds", r =>
					r.clips = new List<AudioClipSO> { Assets.Sound("Crate Hit 1"), Assets.Sound("Crate Hit 2") });
				a.serializedExplosionClip = Assets.Sound("Crate Break");
			});
			var destructible = Kit.Asset<DestructibleSO>(name, d =>
			{
				d.unlocked = Assets.Saved<SakuraBoolSO, bool>(name + " unlocked", unlocked);
				d.destructible = Destructible(name, hp, audio);
			});
			return Kit.Asset<CrateSO>(name + " Contents", c =>
			{
				c.destructible = destructible;
				foreach (var (item, weight) in drops)
					c.dropList.Add(new ItemEntry { toSpawn = item, weight = weight });
			});
		}

		/// <summary>
		/// A crate the hero's attacks break (tag "Destructible", a trigger to be hit); it pops in with
		/// its "Appear" animation.
		/// </summary>
		static Destructible Destructible(string name, float hp, DestructibleAudioSO audio)
		{
			var prefab = EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name);
				go.tag = "Destructible";
				go.AddComponent<BoxCollider2D>().isTrigger = true;
				Kit.Obj<SpriteRenderer>("Sprite", go.transform).sprite = Kit.Art(name);
				var controller = new RuntimeAnimatorController();
				controller.AddState("Idle", Kit.Clip(name + " Idle", 1f, true));
				controller.AddState("Appear", Kit.Clip(name + " Appear", 0.3f));
				controller.AddTransition("Appear", "Appear");
				controller.AddExitTransition("Appear", "Idle");
				Kit.Animator(go, controller);
				var destructible = go.AddComponent<Destructible>();
				destructible.hp = hp;
				destructible.AudioSettings = audio;
				// Crates left in a level go back to their pool when another scene loads.
				destructible.defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Disable;
				return go;
			});
			return prefab.GetComponent<Destructible>();
		}

		/// <summary>Food a broken crate throws out; the hero eats it on touch once it has landed.</summary>
		static ItemSO Food(string name, float hp, float ultra)
		{
			var prefab = EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name);
				go.AddComponent<Rigidbody2D>();
				go.AddComponent<CircleCollider2D>().isTrigger = true;
				Kit.Obj<SpriteRenderer>("Sprite", go.transform).sprite = Kit.Art(name);
				var food = go.AddComponent<Food>();
				food.hpRecover = hp;
				food.ultraBoost = ultra;
				food.defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Disable;
				return go;
			});
			return Item(name, prefab, true);
		}

		static ItemSO Item(string name, GameObject prefab, bool unlocked)
		{
			return Kit.Asset<ItemSO>(name, i =>
			{
				i.unlocked = Assets.Saved<SakuraBoolSO, bool>(name + " unlocked", unlocked);
				i.item = prefab.GetComponent<Item>();
			});
		}

		/// <summary>The shine drawn over an item (ItemGlow copies the item's sprite into "Item Image").</summary>
		static GameObject Glow()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Ui("Item Glow", null);
				go.AddComponent<Canvas>();
				var controller = new RuntimeAnimatorController();
				controller.AddState("Idle", Kit.Clip("Glow Idle", 1f, true));
				controller.AddState("Shine", Kit.Clip("Glow Shine", 1f, true));
				controller.AddTransition("Shine", "Shine");
				Kit.Animator(go, controller);
				Kit.Image("Item Image", go.transform);
				// A glow goes where its item goes, back to the item's pool too.
				go.AddComponent<ItemGlow>().defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Ignore;
				return go;
			});
		}
	}

	static partial class LevelScenes
	{
		/// <summary>
		/// Streets drops three crates, Rooftops two; the endless alley drops them without end, more
		/// often as kills go up (from 5 kills, then every 5 kills from 10 on).
		/// </summary>
		static partial void AddItems(LevelScene level)
		{
			switch (level.Name)
			{
				case "Streets":
					Items.SetUpSpawner(level.Items, 3, 0.25f, 5f);
					break;
				case "Rooftops":
					Items.SetUpSpawner(level.Items, 2, 0.2f, 6f);
					break;
				case "EndlessAlley":
					Items.SetUpSpawner(level.Items, 0, 0.15f, 6f);
					level.Items.endlessAllowedSpawnChanceRanges = new RangedFloat(0.05f, 0.5f);
					level.Items.endlessOptions.Add(Kit.Set(new EndlessOption { requiredAmountOfKills = 5, progressionType = EndlessChange.EProgressionType.OneTimeChange }, "increaseSpawnChanceByPercent", 10));
					level.Items.endlessOptions.Add(Kit.Set(new EndlessOption { requiredAmountOfKills = 10, requiredAmountOfRepetitionKills = 5, progressionType = EndlessChange.EProgressionType.Repeatable }, "increaseSpawnChanceByPercent", 5));
					break;
			}
		}
	}
}
