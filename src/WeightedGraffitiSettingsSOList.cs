/*
 * Weighted random picker over graffiti settings entries. The first draw saves each entry's count
 * and weight. Every draw picks an entry with probability proportional to its weight, uses up one
 * of its selections, and sets its weight to zero when none are left. When the total weight falls
 * under 0.1 and the list is resettable, the saved values are restored before drawing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeightedGraffitiSettingsSOList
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
    [SerializeField] public WeightedGraffitiSettingsSOList.EWeightProgressionType progressionType;
    [SerializeField] public float weightChange;
    [SerializeField] public bool isResettable;

    public WeightedGraffitiSettingsSOList()
    {
        progressionType = WeightedGraffitiSettingsSOList.EWeightProgressionType.Fixed;
        weightChange = 0.0f;
        isResettable = true;
    }

    public List<WeightedGraffitiSettingsSO> list = new List<WeightedGraffitiSettingsSO>();
    public List<WeightedGraffitiSettingsSO> List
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
    /// A getter with side effects: each read is a draw that changes counts and weights.
    /// </summary>
    public GraffitiSettingsSO GetRandomItem
    {
        get
        {
            if (!_hasBeenInitialized)
            {
                foreach (WeightedGraffitiSettingsSO weightedItem in list)
                {
                    weightedItem.PrepareToUse();
                }
                _hasBeenInitialized = true;
            }

            var totalWeight = TotalWeight;
            // Any total under 0.1 resets, not only zero, so configured weights that sum below it
            // are restored on every draw.
            if (Mathf.Abs(totalWeight) < 0.1f && isResettable)
            {
                ResetWeights();
                totalWeight = TotalWeight;
            }

            // Random.Range with floats includes both ends. Weights 1 and 3 give a draw in 0..4. A
            // draw of 2.5 becomes 1.5 after the first entry and -1.5 after the second, which is
            // picked.
            float weight = Random.Range(0, TotalWeight);

            foreach (WeightedGraffitiSettingsSO item in list)
            {
                weight -= item.Weight;


                // An exhausted entry (weight zero) is never picked, even by a draw of zero.
                if (weight <= 0.0f && item.Weight > 0.0f)
                {
                    // Every pick uses up a selection here, whatever allowedSelections holds. At
                    // zero the entry's weight drops out of later totals.
                    item.amountOfSelections--;
                    if (item.amountOfSelections <= 0)
                    {
                        item.weight = 0.0f;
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
        foreach (WeightedGraffitiSettingsSO weighteditem in list)
        {
            weighteditem.AmountOfSelections = weighteditem.OriginalAmountOfSelections;
            weighteditem.Weight = weighteditem.OriginalWeight;
        }
    }

    public WeightedGraffitiSettingsSOList.EWeightProgressionType ProgressionType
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
