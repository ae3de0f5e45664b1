/*
 * Returns a new vector with the given amounts added; any axis left out stays unchanged.
 */
using UnityEngine;

public static class Vector3Extension {
	public static Vector3 GetOffsettedValue(this Vector3 value, float x = 0f, float y = 0f, float z = 0f) {
		return new Vector3(value.x + x, value.y + y, value.z + z);
	}
}
