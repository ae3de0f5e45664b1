/*
 * Declares the level manager. It keeps the raw score and the bonus as separate unsigned values
 * beside a read-only LevelScore. It also handles spawning enemies within the area, reporting
 * defeated enemies, and the clear, abandon and load steps of a level.
 */
using UnityEngine;

public interface ILevelManager {

	uint LevelRawScore {get; set;}
	uint LevelBonus {get; set;}
	uint LevelScore { get; }
	SpawnedEnemiesInformation SpawnedEnemiesInfo { get; set; }
	bool IsLevelCleared { get; }
	bool ShowingAdsAtLevelEnd { get; }
	ILevelManagerSettingsSO Settings { get; set; }

	Vector2 ClampInsideArea(Vector2 toClamp);
	void RandomlySpawnWithinArea(SpawnedEnemyBatchInfo spawnerBatch);
	void TryToSpawnNextEnemy();
	void AddScore(uint scoreToAdd);
	void AddBonus(uint bonusToAdd);
	void UpdateHudScore();
	void EnemyWasDefeated(SpawnedEnemyBatchInfo container, Enemy defeatedEnemy, bool ignoreCounters = false);
	void AbandonLevel();
	void OnLevelCleared();
	void OnLevelLoad();

}
