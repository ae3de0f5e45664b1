/*
 * Declares level data: enemy spawn settings, the area, music, camera rooms and boundaries. It also
 * clamps a point into the area.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using SollaVik.Audio;

public interface ILevelInformation {

	EnemySpawnSO EnemySpawnSettings{get;}
	CompoundArea2D LevelArea{get;}
	SFX Music{ get; }
	ProCamera2DRooms Rooms{get;}
	Rect LevelBoundaries{ get; }

	Vector2 ClampInsideArea(Vector2 toClamp);

}
