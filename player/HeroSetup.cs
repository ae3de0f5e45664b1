/*
 * Builds the hero's settings asset first, then the hero object that uses it. BuildSettings must
 * run after Assets.Build, since every sound goes through Assets.Sound. It must also run before
 * Build, because Build, Combat.SetUpHero and Combat.AddHeroAnimations all read Settings. As a side
 * effect, BuildSettings has Combat.HeroWeaponCombo create the weapon prefab that Combat.Weapon
 * returns. Build attaches the state machine, the Sollavik component, child transforms for launch
 * points and parents, and an animator whose state names the combat code relies on.
 */
using System.Collections.Generic;
using SollaVik.Audio;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The hero, Sollavik: its settings (movement, gestures, combos, sounds), its object with the
	/// state machine, rigidbody, vulnerable collider and sprites, and its animations with their
	/// events.
	/// </summary>
	static class HeroSetup
	{
		/// <summary>
		/// This stays null until BuildSettings runs; Build and the Combat helpers it calls
		/// dereference it.
		/// </summary>
		public static HeroSettingsSO Settings;

		public static void BuildSettings()
		{
			Settings = Kit.Asset<HeroSettingsSO>("Sollavik Settings", s =>
			{
				s.hp = 100;
				s.movementSpeed = 3;
				s.movementSettings = Kit.Asset<DragSettingsSO>("Drag Settings", d =>
				{
					d.movementSprite = Kit.Art("Movement Cursor");
					d.originSprite = Kit.Art("Movement Origin");
				});
				s.dodgeSettings = Kit.Asset<TapSettingsSO>("Dodge Tap Settings", t =>
				{
					// Two taps at most 0.3 s apart trigger a dodge lasting 0.5 s, the same length
					// as the Dodge clip, whose EndDodge event fires at 0.5 s.
					t.maxTimeBetweenTaps = 0.3f;
					t.requiredTapCount = 2;
					t.triggeredActionLength = 0.5f;
				});
				s.comboTapSettings = Kit.Asset<TapSettingsSO>("Combo Tap Settings", t => t.maxTimeBetweenTaps = 0.4f);
				s.chargedAttackSettings = Kit.Asset<TouchHoldSettingsSO>("Charged Attack Settings", h =>
				{
					h.minTapHoldTime = 0.3f;
					h.maxTapHoldTime = 1f;
				});
				s.audioSettings = Kit.Asset<HeroAudioSO>("Sollavik Audio", a =>
				{
					a.serializedDieClip = Assets.Sound("Sollavik Die");
					a.serializedDodgeClip = Assets.Sound("Sollavik Dodge");
					a.serializedUltraClip = Assets.Sound("Sollavik Ultra");
					a.serializedRandomDamageAudio = Assets.Sound("Sollavik Hurt");
					a.serializedOnUltraButtonClick = Assets.Sound("Ultra Button");
					a.serializedHealClip = Assets.Sound("Heal");
					a.SerializedOnHitClips = Kit.Asset<Sakura.RandomAudioClipSO>("Sollavik Hit Sounds", r =>
						r.clips = new List<Sakura.AudioClipSO> { Assets.Sound("Hit 1"), Assets.Sound("Hit 2") });
				});
				s.comboSettings = Combat.HeroCombo();
				// Besides returning the combo, this call builds the weapon prefab that
				// Combat.Weapon returns.
				s.comboWeaponSettings = Combat.HeroWeaponCombo();
				s.chargedComboSettings = Combat.HeroChargedCombo();
			});
		}

		public static void Build(Transform root)
		{
			var go = Kit.Obj("Sollavik", root);
			go.tag = "Hero";
			// NameToLayer gives -1 for an undefined name, which is not a valid layer, so the
			// project must define "Heroes".
			go.layer = LayerMask.NameToLayer("Heroes");
			go.AddComponent<Rigidbody2D>().gravityScale = 0f;
			var vulnerable = go.AddComponent<BoxCollider2D>();
			vulnerable.size = new Vector2(0.8f, 1.8f);
			vulnerable.isTrigger = true;
			Kit.Obj<SpriteRenderer>("Body", go.transform).sprite = Kit.Art("Sollavik");
			var state = go.AddComponent<SollavikState>();
			// The clip is created here, before Animations runs, so that Animations can use its
			// name for the animator state it adds.
			state.painting = Kit.Clip("Painting", 1.2f);
			state.skateboardOrigin = Kit.Obj("Skateboard Origin", go.transform).transform;
			// Both origins are children of the hero, so the skateboard and beam launch points
			// follow it, and both sit in front of it at positive x.
			state.skateboardOrigin.localPosition = new Vector3(0.6f, 0.2f, 0);
			state.ultraBeamOrigin = Kit.Obj("Ultra Beam Origin", go.transform).transform;
			state.ultraBeamOrigin.localPosition = new Vector3(1f, 0.5f, 0);
			state.sollavikAudioSo = Kit.Asset<SollavikAudioSO>("Sollavik State Audio", a =>
			{
				a.serializedPatinetaSale = Assets.Sound("Skateboard Launch");
				a.serializedPatinetaKickFlip = Assets.Sound("Kick Flip");
				a.serializedOnCreateUltra = Assets.Sound("Ultra Beam");
			});
			var hero = go.AddComponent<Sollavik>();
			hero.settings = Settings;
			hero.weaponParent = Kit.Obj("Weapon Parent", go.transform).transform;
			hero.paintCanParent = Kit.Obj("Paint Can Parent", go.transform).transform;
			hero.ultraBanner = Kit.Art("Sollavik Banner");
			// This reads HeroSetup.Settings.chargedComboSettings for the skateboard pool, so
			// Settings must already be built.
			Combat.SetUpHero(state);
			Kit.Animator(go, Animations(state));
		}

		static RuntimeAnimatorController Animations(SollavikState state)
		{
			var controller = new RuntimeAnimatorController();
			// The attack states that Combat.AddHeroAnimations adds exit to "Idle" by name, so this
			// state name must not change.
			controller.AddState("Idle", Kit.Clip("Idle", 1f, true));
			controller.AddState("Move", Kit.Clip("Move", 0.6f, true));
			// Invulnerability ends at 0.35 s, before the dodge itself ends at 0.5 s.
			controller.AddState("Dodge", Kit.Clip("Dodge", 0.5f, false, (0.35f, "EndDodgeInvulnerability"), (0.5f, "EndDodge")));
			controller.AddState("Stagger", Kit.Clip("Stagger", 0.4f, false, (0.4f, "EndStagger")));
			// This clip loops, and its DieAnimCycle event sits at the end of each 1-second cycle.
			controller.AddState("Die", Kit.Clip("Die", 1f, true, (1f, "DieAnimCycle")));
			controller.AddState(state.painting.name, state.painting);
			Combat.AddHeroAnimations(controller);
			return controller;
		}
	}
}
