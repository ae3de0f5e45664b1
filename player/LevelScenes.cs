using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Sakura;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What a level scene holds, handed to the hooks that add graffiti and crates to it.
	/// </summary>
	class LevelScene
	{
		public string Name;
		public Transform Root;
		public LevelInformation Information;
		public CompoundArea2D Area;
		/// <summary>On the level canvas; spawns nothing until the graffiti hook gives it graffiti.</summary>
		public GraffitiSpawner Graffiti;
		/// <summary>Spawns nothing until the items hook gives it crates and chances.</summary>
		public ItemSpawner Items;
	}

	/// <summary>
	/// The level scenes of the level list, one method a level: LevelInformation (or the tutorial's
	/// LevelInformationTutorial with its Tutorial) with the level's EnemySpawnSO, area and music;
	/// the level camera (ProCamera2D with a room and the hero as target); a parallax background;
	/// and, outside the tutorials, the level's GraffitiSpawner and ItemSpawner.
	/// </summary>
	static partial class LevelScenes
	{
		/// <summary>
		/// Hook for graffiti, filled in Graffiti.cs: fills level.Graffiti (null in the tutorials)
		/// by level.Name.
		/// </summary>
		static partial void AddGraffiti(LevelScene level);

		/// <summary>
		/// Hook for crates, filled in Items.cs: fills level.Items (null in the tutorials) by
		/// level.Name.
		/// </summary>
		static partial void AddItems(LevelScene level);

		public static void Register()
		{
			Enemies.Build();
			Tutorial1();
			Tutorial2();
			Tutorial3();
			Streets();
			Rooftops();
			EndlessAlley();
		}

		static void Tutorial1()
		{
			var enemies = Normal("Tutorial1", 2, 2, Batch(Enemies.Thug, 3));
			var music = Music("Tutorial Music");
			EngineHost.RegisterScene("Tutorial1", () =>
			{
				var level = Level("Tutorial1", enemies, music, 8f, true);
				var tutorial = Tutorial<TutorialLevel1>(level);
				tutorial.moveTutoTextEn = "Drag on the left side to move";
				tutorial.moveTutoTextEs = "Arrastra en el lado izquierdo para moverte";
				tutorial.attackTutoTextEn = "Tap on the right side to attack";
				tutorial.attackTutoTextEs = "Toca el lado derecho para atacar";
				Hooks(level);
			});
		}

		static void Tutorial2()
		{
			var enemies = Normal("Tutorial2", 2, 2, Batch(Enemies.Thug, 4));
			var music = Music("Tutorial Music");
			EngineHost.RegisterScene("Tutorial2", () =>
			{
				var level = Level("Tutorial2", enemies, music, 8f, true);
				var tutorial = Tutorial<TutorialLevel2>(level);
				tutorial.dodgeTutoTextEn = "Double tap on the left side to dodge";
				tutorial.dodgeTutoTextEs = "Toca dos veces el lado izquierdo para esquivar";
				Hooks(level);
			});
		}

		static void Tutorial3()
		{
			var enemies = Normal("Tutorial3", 3, 2, Batch(Enemies.Thug, 3),
				Batch(Enemies.Brute, 1, 2, 1, EnemySpawnBatch.SpawnMoment.OnlyAfterXKills, 2));
			var music = Music("Tutorial Music");
			EngineHost.RegisterScene("Tutorial3", () =>
			{
				var level = Level("Tutorial3", enemies, music, 8f, true);
				var tutorial = Tutorial<TutorialLevel3>(level);
				tutorial.chargedAttackTutoTextEn = "Hold on the right side to throw your skateboard";
				tutorial.chargedAttackTutoTextEs = "Mantén pulsado el lado derecho para lanzar tu patineta";
				Hooks(level);
			});
		}

		/// <summary>Normal: ten enemies to defeat, brutes joining after four kills.</summary>
		static void Streets()
		{
			var enemies = Normal("Streets", 3, 3, Batch(Enemies.Thug, 8, 1, 3),
				Batch(Enemies.Brute, 2, 2, 1, EnemySpawnBatch.SpawnMoment.OnlyAfterXKills, 4));
			var music = Music("Streets Music");
			EngineHost.RegisterScene("Streets", () => Hooks(Level("Streets", enemies, music, 15f, false)));
		}

		/// <summary>Waves: three waves, the last with a brute.</summary>
		static void Rooftops()
		{
			var enemies = Kit.Asset<EnemySpawnSO>("Rooftops Enemies", s =>
			{
				s.LevelType = EnemySpawnSO.ELevelType.Waves;
				s.enemyWavesToSpawn.Add(Wave(1, Enemies.Thug, 2));
				s.enemyWavesToSpawn.Add(Wave(2, Enemies.Thug, 3));
				s.enemyWavesToSpawn.Add(Wave(3, Enemies.Thug, 2));
				s.enemyWavesToSpawn.Add(Wave(3, Enemies.Brute, 1));
				Kit.Set(s, "_initialWave", 1);
				Kit.Set(s, "_finalWave", 3);
				s.Debug_UpdateTotalEnemies();
			});
			var music = Music("Rooftops Music");
			EngineHost.RegisterScene("Rooftops", () => Hooks(Level("Rooftops", enemies, music, 10f, false)));
		}

		/// <summary>
		/// Endless: two consumable thugs to start, then thugs without end and brutes after six
		/// kills; more at once after five kills and every five kills from ten on.
		/// </summary>
		static void EndlessAlley()
		{
			var enemies = Kit.Asset<EnemySpawnSO>("EndlessAlley Enemies", s =>
			{
				s.LevelType = EnemySpawnSO.ELevelType.Endless;
				s.MaxSpawnValue = 3;
				s.MaxEnemiesAmount = 3;
				s.MaxEndlessEnemiesAmount = 8;
				s.enemiesToSpawn.Add(Batch(Enemies.Thug, 2, 1, 2, consumable: true));
				s.enemiesToSpawn.Add(Batch(Enemies.Brute, 1, 2, 1, EnemySpawnBatch.SpawnMoment.OnlyAfterXKills, 6));
				s.enemiesToSpawn.Add(Batch(Enemies.Thug, 1, 1, 2));
				s.endlessDifficultyProgression = new List<EndlessChange>
				{
					new EndlessChange { requiredAmountOfKills = 5, increaseMaxSpawnValue = 2, progressionType = EndlessChange.EProgressionType.OneTimeChange },
					new EndlessChange { requiredAmountOfKills = 10, requiredAmountOfRepetitionKills = 5, increaseMaxSpawnValue = 2, progressionType = EndlessChange.EProgressionType.Repeatable },
				};
				s.Debug_UpdateTotalEnemies();
			});
			var music = Music("Endless Music");
			EngineHost.RegisterScene("EndlessAlley", () => Hooks(Level("EndlessAlley", enemies, music, 9f, false)));
		}

		static void Hooks(LevelScene level)
		{
			AddGraffiti(level);
			AddItems(level);
		}

		/// <summary>
		/// The objects every level has. The floor band the characters walk on runs from -halfWidth
		/// to halfWidth and from y -4.5 to -0.5; the camera room spans it with a margin.
		/// </summary>
		static LevelScene Level(string name, EnemySpawnSO enemies, AudioClipSO music, float halfWidth, bool tutorial)
		{
			var root = Kit.Obj(name).transform;
			var information = tutorial ? root.gameObject.AddComponent<LevelInformationTutorial>() : root.gameObject.AddComponent<LevelInformation>();
			var level = new LevelScene { Name = name, Root = root, Information = information };
			level.Area = Area("Level Area", root, new Vector2(-halfWidth, -4.5f), new Vector2(halfWidth, -0.5f));
			Kit.Set(information, "_enemySpawnSettings", enemies);
			Kit.Set(information, "_levelArea", level.Area);
			Kit.Set(information, "music", music);
			LevelCamera(root, halfWidth);
			Background(name, root);
			if (!tutorial)
			{
				var canvas = Kit.Ui("Level Canvas", root);
				canvas.AddComponent<Canvas>();
				level.Graffiti = Kit.Obj<GraffitiSpawner>("Graffiti Spawner", canvas.transform);
				level.Graffiti.spawnableGraffitiAreas = Area("Graffiti Walls", canvas.transform, new Vector2(-halfWidth, 0.5f), new Vector2(halfWidth, 3.5f));
				level.Graffiti.spawnableGraffiti = new WeightedGraffitiSettingsSOList();
				level.Items = Kit.Obj<ItemSpawner>("Item Spawner", root);
				level.Items.crateList = new List<CrateEntry>();
				level.Items.endlessOptions = new List<EndlessOption>();
				level.Items.randomItemBoxSpawnChanceOnTimer = 0f;
			}
			return level;
		}

		static T Tutorial<T>(LevelScene level) where T : Tutorial
		{
			var tutorial = Kit.Obj<T>("Tutorial", level.Root);
			Kit.Set(level.Information, "tuto", tutorial);
			return tutorial;
		}

		static CompoundArea2D Area(string name, Transform parent, Vector2 bottomLeft, Vector2 topRight)
		{
			var area = Kit.Obj<CompoundArea2D>(name, parent);
			var rectangle = new RectangleArea2D();
			Kit.Set(rectangle, "_bottomLeftLimit", Corner("Bottom Left", area.transform, bottomLeft));
			Kit.Set(rectangle, "_topRightLimit", Corner("Top Right", area.transform, topRight));
			area.validAreas.Add(rectangle);
			return area;
		}

		static Transform Corner(string name, Transform area, Vector2 position)
		{
			var corner = Kit.Obj(name, area).transform;
			corner.position = position;
			return corner;
		}

		/// <summary>The level camera follows the hero (CameraTargetHooker) inside room 0.</summary>
		static void LevelCamera(Transform root, float halfWidth)
		{
			var go = Kit.Obj("Level Camera", root);
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0, 0, -10);
			go.AddComponent<Camera>().orthographicSize = 5;
			go.AddComponent<ProCamera2D>();
			var rooms = go.AddComponent<ProCamera2DRooms>();
			rooms.Rooms.Add(new Room { Dimensions = new Rect(0, 0, halfWidth * 2 + 2, 10) });
			go.AddComponent<CameraTargetHooker>();
		}

		/// <summary>Sky and buildings that drift behind the hero (ParallaxManagerHookWithPlayer).</summary>
		static void Background(string level, Transform root)
		{
			var go = Kit.Obj("Background", root);
			var parallax = go.AddComponent<ParallaxManager>();
			foreach (var (layer, speed) in new[] { ("Sky", 0.9f), ("Buildings", 0.5f) })
			{
				var renderer = Kit.Obj<SpriteRenderer>(layer, go.transform);
				renderer.sprite = Kit.Art(level + " " + layer);
				parallax.ParallaxedItems.Add(new ParallaxSettings { Layer = renderer.transform, Speed = new Vector2(speed, 0f) });
			}
			Kit.Obj<SpriteRenderer>("Floor", go.transform).sprite = Kit.Art(level + " Floor");
			go.AddComponent<ParallaxManagerHookWithPlayer>();
		}

		static AudioClipSO Music(string name)
		{
			return Assets.Sound(name, 120f, "BGM");
		}

		static EnemySpawnSO Normal(string level, int maxSpawnValue, int maxEnemies, params EnemySpawnBatch[] batches)
		{
			return Kit.Asset<EnemySpawnSO>(level + " Enemies", s =>
			{
				s.LevelType = EnemySpawnSO.ELevelType.Normal;
				s.MaxSpawnValue = maxSpawnValue;
				s.MaxEnemiesAmount = maxEnemies;
				s.enemiesToSpawn.AddRange(batches);
				s.Debug_UpdateTotalEnemies();
			});
		}

		static EnemySpawnBatch Batch(GameObject enemy, int amount, int cost = 1, int chance = 1,
			EnemySpawnBatch.SpawnMoment moment = EnemySpawnBatch.SpawnMoment.Anytime, int afterKills = 0, bool consumable = false)
		{
			var batch = new EnemySpawnBatch { AmountToSpawn = amount, EndlessIsCosumable = consumable };
			Kit.Set(batch, "_enemy", enemy);
			Kit.Set(batch, "_spawnCost", cost);
			Kit.Set(batch, "_spawnChance", chance);
			Kit.Set(batch, "_spawnMoment", moment);
			Kit.Set(batch, "_spawnAfterXKills", afterKills);
			return batch;
		}

		static EnemyWave Wave(int number, GameObject enemy, int amount)
		{
			var wave = new EnemyWave { AmountToSpawn = amount };
			Kit.Set(wave, "_enemy", enemy);
			Kit.Set(wave, "_waveNumber", number);
			return wave;
		}
	}
}
