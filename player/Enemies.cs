using System.Collections.Generic;
using SollaVik.Audio;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The enemy prefabs the levels spawn through their EnemySpawnSO: an Enemy with its EnemyState
	/// (combos), animator, rigidbody, vulnerable collider and sounds. Made once per session, like
	/// prefab assets, so every level load finds the same enemy pools.
	/// </summary>
	static class Enemies
	{
		/// <summary>A plain street thug: staggers on every hit.</summary>
		public static GameObject Thug;
		/// <summary>A tank: more HP, hits do not interrupt it (its stagger plays on layer 1).</summary>
		public static GameObject Brute;

		public static void Build()
		{
			Thug = Enemy("Thug", 3f, 2f, false, Combo("Thug Punch", 0.5f, 1.1f, 5f, 1f, 1.2f));
			Brute = Enemy("Brute", 6f, 1.4f, true, Combo("Brute Slam", 0.8f, 1.3f, 10f, 3f, 1.8f));
		}

		static GameObject Enemy(string name, float hp, float moveSpeed, bool tank, EnemyComboSettingsSO combo)
		{
			var audios = Kit.Asset<EnemyAudioSO>(name + " Audio", a =>
			{
				a.serializedAparecerClip = Assets.Sound(name + " Appear");
				a.serializedAtaqueClip = Assets.Sound(name + " Attack");
				a.serializedDanoClip = Assets.Sound(name + " Hurt");
				a.serializedDieClip = Assets.Sound(name + " Die");
				a.SerializedOnHitClips = Kit.Asset<Sakura.RandomAudioClipSO>(name + " Hit Sounds", r =>
					r.clips = new List<Sakura.AudioClipSO> { Assets.Sound("Hit 1"), Assets.Sound("Hit 2") });
			});
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name);
				go.tag = "Enemy";
				go.layer = LayerMask.NameToLayer("Enemies");
				go.AddComponent<Rigidbody2D>().gravityScale = 0f;
				var vulnerable = go.AddComponent<BoxCollider2D>();
				vulnerable.size = new Vector2(0.8f, 1.8f);
				vulnerable.isTrigger = true;
				Kit.Obj<SpriteRenderer>("Body", go.transform).sprite = Kit.Art(name);
				var state = go.AddComponent<EnemyState>();
				state.myCombos = new[] { combo };
				state.isTank = tank;
				state.moveSpeed = moveSpeed;
				var enemy = go.AddComponent<Enemy>();
				enemy.hp = hp;
				enemy.enemyAudios = audios;
				// Pooled enemies outlive the level; a scene load puts them back in their pool.
				enemy.defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Disable;
				Kit.Animator(go, Animations(name, combo));
				return go;
			});
		}

		/// <summary>
		/// The states EnemyState plays (Spawn, Idle, Move, the combo clips, Stagger, Die) with the
		/// events that move it on; a tank's stagger plays on layer 1 over its attack.
		/// </summary>
		static RuntimeAnimatorController Animations(string name, EnemyComboSettingsSO combo)
		{
			var controller = new RuntimeAnimatorController();
			controller.AddState("Spawn", Kit.Clip(name + " Spawn", 0.5f, false, (0.5f, "EndAppear")));
			controller.AddState("Idle", Kit.Clip(name + " Idle", 1f, true));
			controller.AddState("Move", Kit.Clip(name + " Move", 0.6f, true));
			foreach (var attack in combo.comboChainValues)
				controller.AddState(attack.animationClip.name, attack.animationClip);
			controller.AddState("Stagger", Kit.Clip(name + " Stagger", 0.4f, false, (0.4f, "EndStagger")));
			controller.AddState("Die", Kit.Clip(name + " Die", 0.8f, false, (0.8f, "EndDie")));
			controller.AddState("Unhurt", Kit.Clip(name + " Unhurt", 1f, true), 1);
			controller.AddState("Stagger", Kit.Clip(name + " Tank Stagger", 0.4f), 1);
			return controller;
		}

		/// <summary>One hit combo; the hit lands between the clip's AttackTriggerBegin and End events.</summary>
		static EnemyComboSettingsSO Combo(string clip, float length, float reach, float damage, float force, float waitAfter)
		{
			var trigger = EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(clip + " Trigger");
				go.transform.localPosition = new Vector3(reach * 0.7f, 0f, 0f);
				go.AddComponent<BoxCollider2D>().size = new Vector2(reach * 0.6f, 0.8f);
				return go;
			});
			return Kit.Asset<EnemyComboSettingsSO>(clip + " Combo", c =>
			{
				c.minimumAttackDistance = reach;
				c.waitAfter = waitAfter;
				c.comboChainValues.Add(new ComboChainElement
				{
					animationClip = Kit.Clip(clip, length, false, (length * 0.4f, "AttackTriggerBegin"), (length * 0.7f, "AttackTriggerEnd")),
					attackTrigger = trigger,
					damageAmount = damage,
					force = force,
					forceDamp = 10f,
					swingAudio = Assets.Sound(clip + " Swing"),
				});
			});
		}
	}
}
