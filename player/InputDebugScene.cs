using Lean.Touch;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The input debug scene, "InputDebug": the four gestures with an InputManagerDebugScene that
	/// writes what they detect into its debug texts, and two skill buttons whose press starts the
	/// UI action timer. Started on its own, so it holds what the gestures reach for: a camera, the
	/// object pools, the HUD (the drag helper cursors) and the hero (the combo settings in use).
	/// </summary>
	static class InputDebugScene
	{
		public const string Name = "InputDebug";

		public static void Build()
		{
			var camera = Kit.Obj<Camera>("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			camera.orthographicSize = 5;

			var managers = Kit.Obj("Managers").transform;
			var pools = Kit.Obj<ObjectPoolManager>("Object Pool Manager", managers);
			pools.allObjectPools = new OrderedDictionary_GameObject_ObjectPool();
			pools.defaultSettings = Assets.PoolDefaults;
			// The HUD's screens register with the ads manager when they wake.
			Kit.Obj<AdsManager>("Ads Manager", managers);

			var canvas = Kit.Ui<Canvas>("Input Debug", null).transform;
			var input = Kit.Obj("Input");
			Preload.Gestures(input);
			var debug = input.AddComponent<InputManagerDebugScene>();
			debug.leftDebug = Kit.Text("Left Debug", canvas);
			debug.rightDebug = Kit.Text("Right Debug", canvas);
			debug.additionalInformation = Kit.Text("Additional Information", canvas);
			Skill("Dash", 2f, canvas);
			Skill("Shield", 3f, canvas);

			Preload.Hud(Kit.Obj("Menus").transform);
			// The combo gesture asks the hero whether it holds a weapon. Without a level the hero
			// cannot play, so its behaviour is switched off: it wakes, and never starts or updates.
			var heroRoot = Kit.Obj("Hero Root").transform;
			HeroSetup.Build(heroRoot);
			heroRoot.GetComponentInChildren<Sollavik>().enabled = false;
		}

		/// <summary>A skill button: its click goes to UIButtonSkill.WasPressed.</summary>
		static void Skill(string name, float actionTimer, Transform canvas)
		{
			var button = Kit.Button(name, canvas, null);
			var skill = button.gameObject.AddComponent<UIButtonSkill>();
			Kit.Set(skill, "_settings", Kit.Asset<UIButtonSkillSettingsSO>(name + " Skill", s =>
			{
				s.actionName = name;
				s.actionTimer = actionTimer;
			}));
			button.onClick.AddPersistentListener(skill.WasPressed);
		}
	}
}
