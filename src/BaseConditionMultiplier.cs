using UnityEngine;
using Sakura;

/// <summary>
/// A condition whose progress, from 0 to 1, scales extra spawn weight between a minimum and maximum
/// multiplier.
/// </summary>
public abstract class BaseConditionMultiplier : CustomScriptableObject
{
    /// <param name="invertProgress">When false means, the closser to 0 %, the greater the progress. When true, the closser to 100%, the greater the progress.</param>
    public abstract float GetConditionProgress(bool invertProgress);
    public abstract string GetConditionProgressDescription(bool invertProgress, float baseWeight, float totalWeight, RangedFloat multipliers);

    /// <summary>
    /// Returns a fraction. When totalWeight is 0 this gives NaN or infinity.
    /// </summary>
    protected float OldSpawnChance(float baseWeight, float totalWeight)
    {
        return baseWeight / totalWeight;
    }
    /// <summary>
    /// Applies the multipliers to the base weight and adds the result to the total. With base 1,
    /// total 4 and multipliers 1 to 3, the chance is 1/5=0.2 to 3/7≈0.43. Inverting swaps which end
    /// of the range each multiplier applies to.
    /// </summary>
    protected RangedFloat NewSpawnChance(bool invertProgress, float baseWeight, float totalWeight, RangedFloat multipliers)
    {

        var weightMin = baseWeight * (invertProgress ? multipliers.max : multipliers.min);
        var weightMax = baseWeight * (invertProgress ? multipliers.min : multipliers.max);

        var total = new RangedFloat(totalWeight + weightMin, totalWeight + weightMax);

        return new RangedFloat(weightMin / total.min, weightMax / total.max);
    }

    /// <summary>
    /// Returns amount of weight than can be added on top of its base weigth
    /// </summary>
    public float GetAdditionalWeight(bool invertProgress, RangedFloat multipliers)
    {
        float progress = GetConditionProgress(invertProgress);
        // With multipliers 1 to 3 and progress 0.5, this adds 1 weight.
        return (multipliers.max - multipliers.min) * progress;
    }
}
