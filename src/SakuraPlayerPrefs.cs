using UnityEngine;

/// <summary>
/// Saves each component as its own float key. Vector2 and Vector3 use different suffixes, so both
/// kinds can be stored under the same base key without clashing.
/// </summary>
public static class SakuraPlayerPrefs {

  #region Vector2

  /// <summary>
  /// Set: takes a Vector3 and saves its x and y components as two different floats with _V2_X, _V2_Y extensions to the name. This allosws us to avoid using System.IO libraries and rather use unity's playerprefs, so it will work on both mobile and web.
  /// </summary>
	public static void SetVector2(string key, Vector3 value) {
		// Takes a Vector3 and keeps only x and y. A Vector2 argument converts implicitly, and z is
		// dropped.
		PlayerPrefs.SetFloat(key + "_V2_X", value.x);
		PlayerPrefs.SetFloat(key + "_V2_Y", value.y);
	}

  /// <summary>
  /// Get: gets the two floats with their extensions to the name and transforms them into a Vector2.
  /// </summary>
	public static Vector2 GetVector2(string key, Vector3 defaultValue) {
		// Each component falls back to the default on its own, so if only some keys exist, saved
		// and default values are mixed.
		Vector2 returnValue = Vector3.zero;
		returnValue.x = PlayerPrefs.GetFloat(key + "_V2_X", defaultValue.x);
		returnValue.y = PlayerPrefs.GetFloat(key + "_V2_Y", defaultValue.y);
		return returnValue;
	}
  #endregion

  #region Vector3
  
  /// <summary>
  /// Set: takes a Vector3 and separates components into tree different floats and saves them with _V3_X, _V3_Y and _V3_Z extensions to the name. This allosws us to avoid using System.IO libraries and rather use unity's playerprefs, so it will work on both mobile and web.
  /// </summary>
  public static void SetVector3(string key, Vector3 value) {
		// Key "spawn" writes "spawn_V3_X", "spawn_V3_Y" and "spawn_V3_Z". These keys are separate
		// from the Vector2 keys for the same name.
		PlayerPrefs.SetFloat(key + "_V3_X", value.x);
		PlayerPrefs.SetFloat(key + "_V3_Y", value.y);
		PlayerPrefs.SetFloat(key + "_V3_Z", value.z);
	}
  #endregion
  // ---- // ---- // ---- // ---- //
  #region Get s
  /// <summary>
  /// Get: gets the three floats with their extensions to the name and transforms them into a Vector3.
  /// </summary>
  public static Vector3 GetVector3(string key, Vector3 defaultValue) {
		// Each axis falls back to defaultValue on its own when its key is missing.
		Vector3 returnValue = Vector3.zero;
		returnValue.x = PlayerPrefs.GetFloat(key + "_V3_X", defaultValue.x);
		returnValue.y = PlayerPrefs.GetFloat(key + "_V3_Y", defaultValue.y);
		returnValue.z = PlayerPrefs.GetFloat(key + "_V3_Z", defaultValue.z);
		return returnValue;
	}
  #endregion
}
