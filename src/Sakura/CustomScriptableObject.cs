using System;
using UnityEngine;

namespace Sakura {
  public class CustomScriptableObject : ScriptableObject {
		[HideInInspector] public bool areValuesFrozen;
		[ReadOnly] public string creationDate = string.Empty;


		/// <summary>
		/// Init is virtual and called from this constructor, so an override runs before the derived
		/// class's constructor body.
		/// </summary>
		public CustomScriptableObject() {
			/// Simply check if creationDate is empty (not edited in editor) and then proceed to fill it.
			if (creationDate.Equals(string.Empty)) {
				// Day, abbreviated month name in the current culture, then a two-digit year.
				creationDate = DateTime.Now.ToString("dd-MMM-yy");
				Init();
			}
		}

		/// <summary>
		/// Adds this toggle to the component's context menu in the inspector, with priority 1.
		/// </summary>
		[ContextMenu("Toggle -- Freeze Current Values", false, 1)]
		protected void ToggleFreezeCurrentValues() {
			areValuesFrozen = !areValuesFrozen;
		}

		/// <summary>
		/// Overrides should call base so that areValuesFrozen still starts out false.
		/// </summary>
		protected virtual void Init() {
			// We ensure the ignore flag is set to false in the editor.
			areValuesFrozen = false;
		}
  }
}
