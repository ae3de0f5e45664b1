/*
 * Settings asset for LevelManager. It holds the sound effects for graffiti spawning and spraying,
 * game over, level clear and explosions, exposed through ILevelManagerSettingsSO, plus the wait
 * before the spray effect.
 */
using System;
using Sakura;
using UnityEngine;
using SollaVik.Audio;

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

	/// <summary>
	/// Limited to 0 to 1 in the inspector.
	/// </summary>
	[Range(0,1)]
	public float beforeSprayEffectWaitTime = .3f;
	#endregion
	#region properties
	/// <summary>
	/// Each property returns its AudioClipSO, which is an SFX, as ISFX.
	/// </summary>
	public ISFX GameOverClip {
		get {
			return this.gameOverClip;
		}
	}
	public ISFX SuccessfulSpray {
		get {
			return this.successfulSpray;
		}
	}
	public ISFX CanSpraySE {
		get {
			return this.canSpraySE;
		}
	}
	public ISFX GraffitiSpawnSE {
		get {
			return this.graffitiSpawnSE;
		}
	}
	public ISFX OnLevelClearedClip {
		get {
			return this.onLevelClearedClip;
		}
	}
	public ISFX ExplosionClip {
		get {
			return this.explosionClip;
		}
	}
	#endregion
}
