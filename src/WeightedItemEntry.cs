/*
 * Generic weighted entry for random draws, whose RealWeight can grow with a condition's progress.
 */
using System;
using UnityEngine;
using Sakura;

[Serializable]
public class WeightedItemEntry<T> : CollapsableListItem
{
	#region properties
	public T toSpawn;
	public float weight = 1;
	public bool addConditionMultiplier;
	public BaseConditionMultiplier conditionMultiplier;
	public bool invertCondition;
	public RangedFloat additionalMultiplier = new RangedFloat(1, 2);

	public float RealWeight
	{
		get
		{
			if (addConditionMultiplier)
			{
				// Adds the multiplier range's width times the condition progress: weight 1, range
				// 1 to 2 and progress 0.5 give 1.5. Either result is clamped so that negatives
				// become 0.
				float pctIncrease = weight + (additionalMultiplier.max - additionalMultiplier.min) * conditionMultiplier.GetConditionProgress(invertCondition);
				return Mathf.Clamp(pctIncrease, 0, pctIncrease);
			}
			return Mathf.Clamp(weight, 0, weight);
		}
	}
	#endregion
	#region methods
	public float GetSpawnChance(float totalWeight)
	{
		return RealWeight / totalWeight;
	}
	#endregion
}
