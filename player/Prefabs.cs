using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Prefabs the game spawns through its object pools. Like Unity prefabs they are assets outside
	/// every scene (EngineHost.CreatePrefab); the pools clone them.
	/// </summary>
	static class Prefabs
	{
		public static GameObject HudCombo()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Ui("Hud Combo", null);
				go.AddComponent<Canvas>();
				go.AddComponent<CanvasGroup>();
				var controller = new RuntimeAnimatorController();
				controller.AddState("Idle", Kit.Clip("Combo Idle", 1f, true));
				controller.AddState("Show", Kit.Clip("Combo Show", 0.3f));
				controller.AddTransition("Show", "Show");
				Kit.Animator(go, controller);
				var combos = go.AddComponent<HudCombos>();
				combos.counterText = Kit.Text("Counter", go.transform);
				return go;
			});
		}

		public static GameObject Cursor(string name)
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name);
				go.AddComponent<SpriteRenderer>();
				// The drag gesture keeps its cursors for good, through every scene load.
				go.AddComponent<PooledSpriteRenderer>().defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Ignore;
				return go;
			});
		}
	}
}
