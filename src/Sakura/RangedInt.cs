using System;

namespace Sakura {
	/// <summary>
	/// An int range whose ends are changed in place.
	/// </summary>
	[Serializable]
	public struct RangedInt {
		public int min;
		public int max;

		public RangedInt(int min, int max) {
			this.min = min;
			this.max = max;
		}
	}

}
