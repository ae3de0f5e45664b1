/*
 * Returns a sprite's bounds size in world units, or zero for null.
 */
using UnityEngine;

public static class SpriteExtension {
	public static Vector2 GetWorldSpaceUnitSize(this Sprite sprite) {
		if(sprite == null) {
			return Vector2.zero;
		}
		return sprite.bounds.max - sprite.bounds.min;
	}
}
