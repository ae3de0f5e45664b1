using UnityEngine;

namespace Sakura {
	/// <summary>
	/// Limits the slider of a RangedFloat field in the inspector to minLimit..maxLimit.
	/// </summary>
	public class RangedFloatAttribute : PropertyAttribute {
		public readonly float minLimit;
		public readonly float maxLimit;

		public RangedFloatAttribute(float minLimit, float maxLimit) {
			this.minLimit = minLimit;
			this.maxLimit = maxLimit;
		}
	}

}
