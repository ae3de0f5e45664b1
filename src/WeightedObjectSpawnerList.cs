/*
 * Weighted random picker over ObjectSpawner entries. The first draw saves each entry's count and
 * weight, and every draw picks an entry with probability proportional to its weight. Only entries
 * marked HasLimit use up selections, and an exhausted one gets weight zero and drops out. When the
 * total weight falls under 0.1 and the list is resettable, the saved values are restored before
 * drawing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeightedObjectSpawnerList
{
    [System.Serializable]
    public enum EWeightProgressionType
    {
        Unspecified,
        Fixed,
        HeavierOnSelect,
        LighterOnSelect,
        SelectableOnlyOnce
    }
    /// <summary>
    /// The draw here reads neither progressionType nor weightChange.
    /// </summary>
    [SerializeField] public WeightedObjectSpawnerList.EWeightProgressionType progressionType;
    [SerializeField] public float weightChange;
    [SerializeField] public bool isResettable;

    public WeightedObjectSpawnerList()
    {
        progressionType = WeightedObjectSpawnerList.EWeightProgressionType.Fixed;
        weightChange = 0.0f;
        isResettable = true;
    }

    public List<WeightedObjectSpawner> list = new List<WeightedObjectSpawner>();
    public List<WeightedObjectSpawner> List
    {
        get
        {
            return list;
        }
        set
        {
            list = value;
        }
    }
    public float TotalWeight
    {
        get
        {
            float total = 0.0f;

            foreach (var item in list)
            {
                total += item.Weight;
            }

            return total;
        }
    }
    /// <summary>
    /// Private and not serialized, so the saving happens on the first draw after the object is
    /// created or loaded.
    /// </summary>
    bool _hasBeenInitialized;
    /// <summary>
    /// A getter with side effects: each read is a draw that can change counts and weights.
    /// </summary>
    public ObjectSpawner GetRandomItem
    {
        get
        {
            if (!_hasBeenInitialized)
            {
                foreach (WeightedObjectSpawner weightedItem in list)
                {
                    weightedItem.PrepareToUse();
                }
                _hasBeenInitialized = true;
            }

            var totalWeight = TotalWeight;
            // With all entries Infinite, weights never change, so this reset happens only when the
            // configured weights already sum under 0.1. Two HasLimit entries of weight 1 with one
            // selection each reach a total of 0 after two picks, and the third draw restores both.
            if (Mathf.Abs(totalWeight) < 0.1f && isResettable)
            {
                ResetWeights();
                totalWeight = TotalWeight;
            }

            // Float Random.Range includes both ends, and the loop subtracts weights until the draw
            // reaches zero or below. Weights 2 and 2 with a draw of 3 go to 1 and then -1, picking
            // the second entry.
            float weight = Random.Range(0, TotalWeight);

            foreach (WeightedObjectSpawner item in list)
            {
                weight -= item.Weight;


                // An exhausted entry (weight zero) is never picked, even by a draw of zero.
                if (weight <= 0.0f && item.Weight > 0.0f)
                {
                    // Only limited entries use up their selections.
                    if (item.allowedSelections == WeightedObjectSpawner.EAmountOfSelections.HasLimit)
                    {
                        // A HasLimit entry with 2 selections can be picked twice, and then its
                        // weight becomes 0.
                        item.amountOfSelections--;
                        if (item.amountOfSelections <= 0)
                        {
                            item.weight = 0.0f;
                        }
                    }
                    return item.item;
                }
            }

            // Reached only if no entry brought the draw to zero or below, such as an empty list or
            // zero total weight that is not reset, so nothing is picked.
            return null;
        }
    }

    /// <summary>
    /// Restores the counts and weights saved by PrepareToUse.
    /// </summary>
    void ResetWeights()
    {
        foreach (WeightedObjectSpawner weighteditem in list)
        {
            weighteditem.AmountOfSelections = weighteditem.OriginalAmountOfSelections;
            weighteditem.Weight = weighteditem.OriginalWeight;
        }
    }

    public WeightedObjectSpawnerList.EWeightProgressionType ProgressionType
    {
        get
        {
            return progressionType;
        }
    }
    public float WeightChange
    {
        get
        {
            return weightChange;
        }
    }
}
