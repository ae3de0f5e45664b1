/*
 * Returns a copy of a color with only its alpha replaced, keeping r, g and b unchanged.
 */
using UnityEngine;

public static class ColorExtension {
	public static Color GetColorWithNewAlpha(this Color color, float alpha) {
		if(alpha < 0 || alpha > 1) {
			return Color.white;
		}
		return new Color(color.r, color.g, color.b, alpha);
	}
	/// <summary>
	/// The int overload maps 0–255 onto 0–1, so 128 becomes about 0.502; both overloads return
	/// opaque white, not the input color, when alpha is out of range.
	/// </summary>
	public static Color GetColorWithNewAlpha(this Color color, int alpha) {
		if (alpha < 0 || alpha > 255) {
			return Color.white;
		}
		return new Color(color.r, color.g, color.b, alpha / 255f);
	}
}
