using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Graffiti: the pooled graffiti and its tagger, their settings, and the levels' graffiti
	/// spawners.
	/// </summary>
	static class Graffiti
	{
		public static void SetUpLevelManager(LevelManager levels)
		{
			levels.graffitiTemplate = Kit.Spawner(Template());
			levels.graffitiMalditoCaca = Kit.Spawner(Tagger());
		}

		/// <summary>
		/// A graffiti on the level canvas (world units): its image is also a button, the trigger
		/// reaches down from the wall onto the floor in front of it, an arrow points at it while
		/// the hero is away, the "Spray" button shows while the hero stands in it, and a timer
		/// fills down to the moment it becomes permanent.
		/// </summary>
		static GameObject Template()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Ui("Graffiti", null);
				((RectTransform)go.transform).sizeDelta = new Vector2(2f, 1.5f);
				go.AddComponent<Image>();
				var area = go.AddComponent<BoxCollider2D>();
				area.isTrigger = true;
				// Graffiti stand 1.25 to 2.75 up the wall; from 1.5 to 7.5 below one covers the whole
				// floor band (-4.5 to -0.5) that the hero's feet stand on.
				area.size = new Vector2(2f, 6f);
				area.offset = new Vector2(0f, -4.5f);
				var spawn = go.AddComponent<GraffitiSpawn>();
				go.AddComponent<Button>().onClick.AddPersistentListener(spawn.DrawOverGraffiti);

				var arrow = Kit.Image("Arrow", go.transform, "Black Arrow");
				arrow.transform.localPosition = new Vector3(0f, 1.2f, 0f);
				var arrowAnimation = arrow.gameObject.AddComponent<SprayIconAnimation>();
				arrowAnimation.offsetPosition = new Vector3(0.3f, -0.3f, 0f);
				arrowAnimation.speed = 4f;
				arrowAnimation.blackArrow = Kit.Art("Black Arrow");
				arrowAnimation.redArrow = Kit.Art("Red Arrow");
				spawn.arrowAnimation = arrow.gameObject;

				var push = Kit.Image("Push", go.transform, "Push Hand");
				push.transform.localPosition = new Vector3(1.2f, 0f, 0f);
				spawn.pushAnimation = push.gameObject;
				var spray = Kit.Button("Spray", push.transform, spawn.DrawOverGraffiti);
				spray.GetComponent<Image>().sprite = Kit.Art("Spray Can");
				Kit.Set(spawn, "_graffitiAnimationButton", spray);
				Kit.Set(spawn, "_graffitiAnimationButtonImage", spray.GetComponent<Image>());

				var timer = Kit.Image("Timer", go.transform, "Timer Bg");
				timer.transform.localPosition = new Vector3(0f, -1f, 0f);
				spawn.timerAnimation = timer.gameObject;
				spawn.timerFill = Kit.Image("Fill", timer.transform, "Timer Fill");
				return go;
			});
		}

		/// <summary>The tagger who sprays a new graffiti, sorted in depth like the actors.</summary>
		static GameObject Tagger()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj("Graffiti Tagger");
				Kit.Obj<SpriteRenderer>("Body", go.transform).sprite = Kit.Art("Maldito Caca");
				go.AddComponent<PooledObject>();
				go.AddComponent<GraffitiActor>();
				return go;
			});
		}

		/// <summary>
		/// A graffiti kind: one sprite a phase with the bonus for spraying over it then; the last
		/// phase is the look it keeps once permanent.
		/// </summary>
		static GraffitiSettingsSO Kind(string name, float lifetime, params int[] scores)
		{
			return Kit.Asset<GraffitiSettingsSO>(name, s =>
			{
				s.timeBeforeUnremovable = lifetime;
				s.spriteProgression = new List<GraffitiPhase>();
				for (int i = 0; i < scores.Length; i++)
					s.spriteProgression.Add(new GraffitiPhase { sprite = Kit.Art(name + " " + (i + 1)), score = scores[i] });
			});
		}

		public static GraffitiSettingsSO Tag()
		{
			return Kind("Tag", 20f, 100, 200, 0);
		}

		public static GraffitiSettingsSO ThrowUp()
		{
			return Kind("Throw-up", 30f, 150, 300, 450, 0);
		}

		public static WeightedGraffitiSettingsSO Entry(GraffitiSettingsSO kind, int selections, float weight = 1f)
		{
			return new WeightedGraffitiSettingsSO { item = kind, amountOfSelections = selections, weight = weight };
		}
	}

	static partial class LevelScenes
	{
		/// <summary>
		/// Each level's graffiti: the kinds and how many of each (their total caps the level and
		/// splits its progress into spawn thresholds), the random timer and its chance, and the
		/// chance on a kill.
		/// </summary>
		static partial void AddGraffiti(LevelScene level)
		{
			if (level.Graffiti == null)
				return;
			var list = level.Graffiti.spawnableGraffiti.list;
			switch (level.Name)
			{
				case "Streets":
					list.Add(Graffiti.Entry(Graffiti.Tag(), 2, 2f));
					list.Add(Graffiti.Entry(Graffiti.ThrowUp(), 1));
					SpawnChances(level, 6f, 0.3f, 0.2f);
					break;
				case "Rooftops":
					list.Add(Graffiti.Entry(Graffiti.Tag(), 1));
					list.Add(Graffiti.Entry(Graffiti.ThrowUp(), 2));
					SpawnChances(level, 5f, 0.3f, 0.25f);
					break;
				case "EndlessAlley":
					list.Add(Graffiti.Entry(Graffiti.Tag(), 4, 2f));
					list.Add(Graffiti.Entry(Graffiti.ThrowUp(), 4));
					SpawnChances(level, 8f, 0.4f, 0.15f);
					break;
			}
		}

		static void SpawnChances(LevelScene level, float timer, float chanceOnTimer, float chanceOnKill)
		{
			level.Graffiti.randomSpawnAttemptTimer = timer;
			level.Graffiti.randomGraffitiSpawnChance = chanceOnTimer;
			Kit.Set(level.Information, "_graffitiSpawnChanceOnKill", chanceOnKill);
		}
	}
}
