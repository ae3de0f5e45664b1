using UnityEngine;

namespace Sakura {
	/// <summary>
	/// Shows a string field as a choice of scene names in the inspector; with onlyEnabledScenes
	/// only the scenes enabled in the build settings are offered.
	/// </summary>
	public class SceneNameAttribute : PropertyAttribute {
		public readonly bool onlyEnabledScenes;

		public SceneNameAttribute(bool onlyEnabledScenes) {
			this.onlyEnabledScenes = onlyEnabledScenes;
		}
	}

}
