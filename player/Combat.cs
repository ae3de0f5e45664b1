using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Fighting data: the hero's combo chains and their clips, and the pooled objects fights spawn
	/// (attack triggers, effects, the skateboard, the ultra beam and the weapon).
	/// </summary>
	public static class Combat
	{
		static GameObject weapon;

		/// <summary>
		/// A weapon lying on the floor (it lands like any thrown item): touching it hands the hero
		/// its combo until its durability runs out. Made with the hero settings, once a session.
		/// </summary>
		public static GameObject Weapon()
		{
			return weapon;
		}

		/// <summary>
		/// Punch, kick, skate slam. Each hit frame opens the next link (AttackTriggerEnd) and the
		/// clip's end closes the attack (EndAttack); the last link ends on its own timer.
		/// </summary>
		public static ComboSettingsSO HeroCombo()
		{
			return Kit.Asset<ComboSettingsSO>("Sollavik Combo", c =>
			{
				c.comboChainValues.Add(Attack("Punch", 0.35f, 1f, 1f, 0.7f, new Vector2(0.8f, 0.6f), false));
				c.comboChainValues.Add(Attack("Kick", 0.4f, 1f, 1.5f, 0.8f, new Vector2(1f, 0.6f), false));
				c.comboChainValues.Add(Attack("Skate Slam", 0.6f, 3f, 3f, 0.9f, new Vector2(1.4f, 1f), true));
			});
		}

		/// <summary>One swing, shared by the weapon prefab: every weapon hit is a whole chain.</summary>
		public static ComboSettingsSO HeroWeaponCombo()
		{
			var combo = Kit.Asset<ComboSettingsSO>("Bat Combo", c =>
				c.comboChainValues.Add(Attack("Bat Swing", 0.45f, 2f, 2f, 1f, new Vector2(1.4f, 0.8f), true)));
			weapon = WeaponPrefab("Bat", combo, 6f);
			return combo;
		}

		/// <summary>
		/// The held right touch: the kick-flip clip throws the skateboard (whose hit is this
		/// element) and ends the attack.
		/// </summary>
		public static ComboSettingsSO HeroChargedCombo()
		{
			return Kit.Asset<ComboSettingsSO>("Sollavik Charged Combo", c => c.comboChainValues.Add(new ComboChainElement
			{
				animationClip = Kit.Clip("Skateboard Throw", 0.6f, false, (0.3f, "LaunchSkateboardProjectile"), (0.6f, "EndAttack")),
				damageAmount = 2f,
				force = 2f,
				forceDamp = 10f,
				swingAudio = Assets.Sound("Skateboard Throw Swing"),
			}));
		}

		static ComboChainElement Attack(string clip, float length, float damage, float force, float reach, Vector2 size, bool last)
		{
			var events = last
				? new[] { (length * 0.4f, "AttackTriggerBegin"), (length * 0.7f, "LastAttackTriggerEnd") }
				: new[] { (length * 0.4f, "AttackTriggerBegin"), (length * 0.7f, "AttackTriggerEnd"), (length, "EndAttack") };
			return new ComboChainElement
			{
				animationClip = Kit.Clip(clip, length, false, events),
				attackTrigger = TriggerShape(clip, reach, size),
				damageAmount = damage,
				force = force,
				forceDamp = 10f,
				swingAudio = Assets.Sound(clip + " Swing"),
			};
		}

		/// <summary>The reach of a hit: the pooled attack trigger takes its offset and box size.</summary>
		static GameObject TriggerShape(string clip, float reach, Vector2 size)
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(clip + " Trigger");
				go.transform.localPosition = new Vector3(reach, 0f, 0f);
				go.AddComponent<BoxCollider2D>().size = size;
				return go;
			});
		}

		/// <summary>
		/// The hero's attack states (back to idle when their clip ends), the weapon swing on layer 1,
		/// and the ultra: its clip fires the beam, "UltraEnd" plays the wind-down that clears it.
		/// </summary>
		public static void AddHeroAnimations(RuntimeAnimatorController controller)
		{
			foreach (var combo in new[] { HeroSetup.Settings.comboSettings, HeroSetup.Settings.chargedComboSettings })
				foreach (var attack in combo.comboChainValues)
				{
					controller.AddState(attack.animationClip.name, attack.animationClip);
					controller.AddExitTransition(attack.animationClip.name, "Idle");
				}
			controller.AddState("Weapon Idle", Kit.Clip("Weapon Idle", 1f, true), 1);
			foreach (var attack in HeroSetup.Settings.comboWeaponSettings.comboChainValues)
			{
				controller.AddState(attack.animationClip.name, attack.animationClip, 1);
				controller.AddExitTransition(attack.animationClip.name, "Weapon Idle");
			}
			controller.AddState("Ultra", Kit.Clip("Ultra", 0.6f, false, (0.6f, "CreateUltraBeam")));
			controller.AddState("Ultra End", Kit.Clip("Ultra End", 0.6f, false, (0.5f, "CleanUltra")));
			controller.AddTransition("UltraEnd", "Ultra End", "Ultra");
		}

		public static void SetUpHero(SollavikState state)
		{
			state.skateboardPool = Kit.Spawner(Skateboard(HeroSetup.Settings.chargedComboSettings));
			state.ultraBeamSpawner = Kit.Spawner(UltraBeam());
			state.ultraComboSettings = Kit.Asset<ComboSettingsSO>("Sollavik Ultra Combo", c =>
				c.comboChainValues.Add(new ComboChainElement { damageAmount = 2f, force = 2f, forceDamp = 10f }));
		}

		public static void SetUpManagers(VFXsManager vfxs, AttackTriggersManager attackTriggers)
		{
			attackTriggers.attackTriggerSpawner = Kit.Spawner(AttackTrigger());
			Kit.Set(attackTriggers, "onHitClips", Kit.Asset<Sakura.RandomAudioClipSO>("Attack Hit Sounds", r =>
				r.clips = new List<Sakura.AudioClipSO> { Assets.Sound("Hit 1"), Assets.Sound("Hit 2") }));
			vfxs.vfxSpawner = Kit.Spawner(Effects());
			vfxs.vfxUltraChargeSpawner = Kit.Spawner(Particles("Ultra Charge", 1.5f));
			vfxs.healVfxSpawner = Kit.Spawner(Particles("Heal", 1f));
		}

		/// <summary>
		/// The pooled hit zone every attack spawns; the attack gives it its place, its box or
		/// circle and its owner, and it follows the owner's body.
		/// </summary>
		static GameObject AttackTrigger()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj("Attack Trigger");
				go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
				go.AddComponent<BoxCollider2D>().isTrigger = true;
				go.AddComponent<CircleCollider2D>().isTrigger = true;
				go.AddComponent<AttackTrigger>();
				return go;
			});
		}

		/// <summary>
		/// The thrown skateboard: it flies straight and slightly down to the hero's floor, hitting
		/// whoever it crosses, bounces, lands and flashes away.
		/// </summary>
		static GameObject Skateboard(ComboSettingsSO hit)
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj("Skateboard");
				go.AddComponent<SpriteRenderer>().sprite = Kit.Art("Skateboard");
				go.AddComponent<Rigidbody2D>();
				var box = go.AddComponent<BoxCollider2D>();
				box.isTrigger = true;
				box.size = new Vector2(0.9f, 0.4f);
				var circle = go.AddComponent<CircleCollider2D>();
				circle.isTrigger = true;
				circle.enabled = false;
				go.AddComponent<AttackTrigger>();
				var projectile = go.AddComponent<ProjectileAttack>();
				projectile.comboSettings = hit;
				projectile.constantVel = true;
				projectile.launchVel = new Vector2(7f, -1f);
				return go;
			});
		}

		/// <summary>
		/// The ultra beam: a long box in front of the hero that hits every few tenths of a second;
		/// its "Start" and "End" triggers play it in and out.
		/// </summary>
		static GameObject UltraBeam()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj("Ultra Beam");
				Kit.Obj<SpriteRenderer>("Beam", go.transform).sprite = Kit.Art("Ultra Beam");
				go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
				var box = go.AddComponent<BoxCollider2D>();
				box.isTrigger = true;
				box.size = new Vector2(8f, 1.6f);
				box.offset = new Vector2(4f, 0f);
				var circle = go.AddComponent<CircleCollider2D>();
				circle.isTrigger = true;
				circle.enabled = false;
				go.AddComponent<AttackTrigger>().multiHitTime = 0.4f;
				var controller = new RuntimeAnimatorController();
				controller.AddState("Idle", Kit.Clip("Beam Idle", 1f, true));
				controller.AddState("Beam", Kit.Clip("Beam", 0.5f, true));
				controller.AddState("Beam End", Kit.Clip("Beam End", 0.5f));
				controller.AddTransition("Start", "Beam");
				controller.AddTransition("End", "Beam End");
				Kit.Animator(go, controller);
				return go;
			});
		}

		/// <summary>
		/// The pooled sprite effect VFX.Play picks by state: hits, the ultra charge on the ground
		/// and the crate explosion end themselves; the graffiti spray and cloud run until their
		/// painter ends them.
		/// </summary>
		static GameObject Effects()
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj("VFX");
				Kit.Obj<SpriteRenderer>("Sprite", go.transform);
				var controller = new RuntimeAnimatorController();
				controller.AddState("vfx none", Kit.Clip("vfx none", 1f, true));
				foreach (var name in new[] { "vfx golpe debil", "vfx golpe fuerte", "vfx ultra charge", "vfx explosion" })
					controller.AddState(name, Kit.Clip(name, 0.4f, false, (0.4f, "EndVFX")));
				foreach (var name in new[] { "vfx grafity spray", "vfx grafity cloud" })
					controller.AddState(name, Kit.Clip(name, 0.5f, true));
				Kit.Animator(go, controller);
				go.AddComponent<VFX>();
				return go;
			});
		}

		/// <summary>A particle effect that ends itself after its particle system's duration.</summary>
		static GameObject Particles(string name, float duration)
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name + " VFX");
				var main = Kit.Obj<ParticleSystem>("Particles", go.transform).main;
				main.duration = duration;
				go.AddComponent<VFX>();
				return go;
			});
		}

		/// <summary>
		/// A weapon: thrown out like any item (projectile, kept in the level), a trigger the hero
		/// touches to grab it once it has landed, and its combo and durability.
		/// </summary>
		static GameObject WeaponPrefab(string name, ComboSettingsSO combo, float durability)
		{
			return EngineHost.CreatePrefab(() =>
			{
				var go = Kit.Obj(name);
				go.AddComponent<Rigidbody2D>();
				go.AddComponent<BoxCollider2D>().isTrigger = true;
				Kit.Obj<SpriteRenderer>("Sprite", go.transform).sprite = Kit.Art(name);
				go.AddComponent<Projectile>();
				var weapon = go.AddComponent<Weapon>();
				weapon.comboSettings = combo;
				weapon.durability = durability;
				weapon.defaultSceneLoadedAction = SceneLoadedAction.EActionToTake.Disable;
				return go;
			});
		}
	}
}
