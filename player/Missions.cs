using System.Collections.Generic;
using Sakura;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The endless alley's reward missions, cleared in list order, one a run: a score to reach in
	/// a single run and the stencil or crate it unlocks (the reward sets the saved flag the stencil
	/// select and the item spawners read).
	/// </summary>
	static class Missions
	{
		/// <summary>Once a session, after the assets and items; sets the release's missions.</summary>
		public static List<UnlockableMission> Build()
		{
			var stencils = Assets.Stencils.stencils;
			var missions = new List<UnlockableMission>
			{
				Mission("Crown Stencil", 1000, Stencil(stencils[1]), stencils[1].sprite),
				Mission("Metal Crate", 2500, Items.RewardCrate, Kit.Art("Metal Crate")),
				Mission("Flame Stencil", 5000, Stencil(stencils[3]), stencils[3].sprite),
				Mission("Heart Stencil", 8000, Stencil(stencils[4]), stencils[4].sprite),
			};
			Kit.Set(Assets.Release, "_unlockableMissions", missions);
			return missions;
		}

		static UnlockableMission Mission(string reward, uint score, UnlockableSO clearReward, Sprite image)
		{
			return new UnlockableMission
			{
				rewardName = reward,
				challengeDescription = "Score " + score.ToString("#,0") + " points in one run of the Alley.",
				minimumRelease = 1,
				levelNumber = 6,
				targetScore = score,
				rewardImage = image,
				clearReward = clearReward,
			};
		}

		/// <summary>A stencil as a reward: unlocking it sets the stencil's own saved flag.</summary>
		static UnlockableSO Stencil(StencilSettings stencil)
		{
			return Kit.Asset<UnlockableSO>(stencil.sprite.name + " Reward", u => u.unlocked = stencil.unlocked);
		}
	}
}
