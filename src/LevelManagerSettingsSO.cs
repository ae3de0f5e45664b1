using System;
using Sakura;
using UnityEngine;
using SollaVik.Audio;

/// <summary>
/// Graffiti, game-over, level-cleared and explosion sounds as AudioClipSO, exposed through ISFX.
/// </summary>
public class LevelManagerSettingsSO : CustomScriptableObject, ILevelManagerSettingsSO
{
	#region inspector
	[Header("Graffiti Spawner")]
	public AudioClipSO graffitiSpawnSE;
	public AudioClipSO canSpraySE;
	public AudioClipSO successfulSpray;
    public AudioClipSO gameOverClip;
	public AudioClipSO onLevelClearedClip;
	public AudioClipSO explosionClip;

	[Range(0,1)]
	public float beforeSprayEffectWaitTime = .3f;
	#endregion
	#region properties
	/// <summary>
	/// Each property casts its AudioClipSO to SFX to meet the interface.
	/// </summary>
	public ISFX GameOverClip {
		get {
			return (SFX)this.gameOverClip;
		}
	}
	public ISFX SuccessfulSpray {
		get {
			return (SFX)this.successfulSpray;
		}
	}
	public ISFX CanSpraySE {
		get {
			return (SFX)this.canSpraySE;
		}
	}
	public ISFX GraffitiSpawnSE {
		get {
			return (SFX)this.graffitiSpawnSE;
		}
	}
	public ISFX OnLevelClearedClip {
		get {
			return (SFX)this.onLevelClearedClip;
		}
	}
	public ISFX ExplosionClip {
		get {
			return (SFX)this.explosionClip;
		}
	}
	#endregion
}
