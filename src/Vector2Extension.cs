/*
 * FitsInside is true when neither component exceeds the other's. IsPointWithinArea treats
 * areaToCheck as half-sizes around value, with edges inside.
 */
using UnityEngine;

public static class Vector2Extension {
	public static bool FitsInside(this Vector2 value, Vector2 other) {
		if(value.x > other.x || value.y > other.y) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Example: value (0,0) with area (1,2) accepts (1,-2) but rejects (1.1,0), since 0 + 1 &lt;
	/// 1.1.
	/// </summary>
	public static bool IsPointWithinArea(this Vector2 value, Vector2 other, Vector2 areaToCheck) {
		if (value.x - areaToCheck.x > other.x || value.x + areaToCheck.x < other.x) {
			return false;
		}
		if (value.y - areaToCheck.y > other.y || value.y + areaToCheck.y < other.y) {
			return false;
		}
		return true;
	}
}
