/*
 * A list-backed weighted picker that rolls a value in [0, total weight] and walks the list in
 * order, subtracting each weight until the roll reaches zero or below. Its RandomItem applies no
 * weight progression and never calls ResetWeights.
 */
using System.Collections.Generic;
using Sakura;
using UnityEngine;

[System.Serializable]
public class WeightedList<TWeightedItem, TItem> : WeightedCollection<TWeightedItem, TItem> where TWeightedItem : WeightedItem<TItem> where TItem : class
{
    public List<TWeightedItem> list;

    public List<TWeightedItem> List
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

    public override float TotalWeight
    {
        get
        {
            float weight = 0;
            foreach (var weightedItem in list)
            {
                weight += weightedItem.Weight;
            }
            return weight;
        }
    }

    public override TItem RandomItem
    {
        get
        {
            // For example, weights 1 and 3 with a roll of 2 leave 1 after the first item and -2
            // after the second, so the second item is returned.
            float roll = Random.Range(0, TotalWeight);
            foreach (TWeightedItem weightedItem in list)
            {
                roll -= weightedItem.Weight;
                if (roll <= 0)
                    return weightedItem.item;
            }
            // Reached only if no item consumed the roll, so nothing is picked.
            return null;
        }
    }

    protected override void ResetWeights()
    {
        throw new System.NotImplementedException();
    }
}
