using UnityEngine;

namespace Player
{
	/// <summary>
	/// Fighting data: the hero's combo chains and their clips, and the pooled objects fights spawn
	/// (attack triggers, effects, projectiles).
	/// </summary>
	static class Combat
	{
		public static ComboSettingsSO HeroCombo()
		{
			return Kit.Asset<ComboSettingsSO>("Sollavik Combo", c =>
			{
				c.comboChainValues.Add(Attack("Punch", 0.35f, 1f, 1f));
				c.comboChainValues.Add(Attack("Kick", 0.4f, 1f, 1.5f));
				c.comboChainValues.Add(Attack("Skate Slam", 0.6f, 3f, 3f));
			});
		}

		public static ComboSettingsSO HeroWeaponCombo()
		{
			return Kit.Asset<ComboSettingsSO>("Sollavik Weapon Combo", c =>
			{
				c.comboChainValues.Add(Attack("Weapon Swing", 0.4f, 2f, 2f));
				c.comboChainValues.Add(Attack("Weapon Smash", 0.5f, 3f, 3f));
			});
		}

		public static ComboSettingsSO HeroChargedCombo()
		{
			return Kit.Asset<ComboSettingsSO>("Sollavik Charged Combo", c =>
				c.comboChainValues.Add(Attack("Skateboard Throw", 0.6f, 3f, 2f)));
		}

		static ComboChainElement Attack(string clip, float length, float damage, float force)
		{
			return new ComboChainElement
			{
				animationClip = Kit.Clip(clip, length, false, (length * 0.4f, "AttackTriggerBegin"), (length * 0.7f, "AttackTriggerEnd")),
				damageAmount = damage,
				force = force,
				forceDamp = 10f,
				swingAudio = Assets.Sound(clip + " Swing"),
			};
		}

		public static void AddHeroAnimations(RuntimeAnimatorController controller)
		{
			foreach (var combo in new[] { HeroSetup.Settings.comboSettings, HeroSetup.Settings.chargedComboSettings })
				foreach (var attack in combo.comboChainValues)
					controller.AddState(attack.animationClip.name, attack.animationClip);
			controller.AddState("Weapon Idle", Kit.Clip("Weapon Idle", 1f, true), 1);
			foreach (var attack in HeroSetup.Settings.comboWeaponSettings.comboChainValues)
				controller.AddState(attack.animationClip.name, attack.animationClip, 1);
		}

		public static void SetUpHero(SollavikState state)
		{
		}

		public static void SetUpManagers(VFXsManager vfxs, AttackTriggersManager attackTriggers)
		{
		}
	}
}
