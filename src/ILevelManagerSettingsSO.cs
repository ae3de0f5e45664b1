/*
 * Declares the level's sound effects for game over, spraying, graffiti spawns, clearing and
 * explosions.
 */
using SollaVik.Audio;

public interface ILevelManagerSettingsSO {

	ISFX GameOverClip{ get; }
	ISFX SuccessfulSpray{ get; }
	ISFX CanSpraySE{ get; }
	ISFX GraffitiSpawnSE{ get; }
	ISFX OnLevelClearedClip{ get; }
	ISFX ExplosionClip{ get; }

}
