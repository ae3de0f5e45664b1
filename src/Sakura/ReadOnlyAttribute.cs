using UnityEngine;

namespace Sakura {
	/// <summary>
	/// Marks a field that the inspector shows but does not let anyone edit. It carries no data and
	/// does nothing at runtime.
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute {
	}

}
