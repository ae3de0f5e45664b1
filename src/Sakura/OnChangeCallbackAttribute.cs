using UnityEngine;

namespace Sakura {
	/// <summary>
	/// Names a method of the same object that the inspector calls after the field is edited.
	/// </summary>
	public class OnChangeCallbackAttribute : PropertyAttribute {
		public readonly string methodName;

		public OnChangeCallbackAttribute(string methodName) {
			this.methodName = methodName;
		}
	}

}
