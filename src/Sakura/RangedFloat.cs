using System;
using UnityEngine;

namespace Sakura {
	/// <summary>
	/// A float range. Used as a float it gives a new random value between min and max each time.
	/// </summary>
	[Serializable]
	public struct RangedFloat {
		public float min;
		public float max;

		public RangedFloat(float min, float max) {
			this.min = min;
			this.max = max;
		}

		public static implicit operator float(RangedFloat range) {
			return UnityEngine.Random.Range(range.min, range.max);
		}
	}

}
