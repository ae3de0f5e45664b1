/*
 * One entry for the weighted collections: the item, its current weight, its remaining selection
 * count, and whether that count limits picks. PrepareToUse snapshots the weight and count as the
 * originals that WeightedMatrix restores on reset, so it must run after those fields hold their
 * intended values.
 */
using Sakura;
using UnityEngine;

[System.Serializable]
public class WeightedItem<T> : CustomBaseClass
{
	#region Fields
	public T item;
    [Tooltip("Weight that the item will have in any of the containing collections.\n\nThe weifght determines the probability of this item from being selected witin a collection.Naturally, a higher value yields a greater selection chance.")]
    public float weight = 1f;
    /// <summary>
    /// Enforced only when allowedSelections is HasLimit; WeightedMatrix decrements it on
    /// heavier-on-select picks, and its lighter-on-select update leaves items at 0 or less
    /// unchanged.
    /// </summary>
    public int amountOfSelections = 1;
    [Tooltip("Determines the amount of times item can be selected within a WeightedCollection.")]
    public EAmountOfSelections allowedSelections = EAmountOfSelections.Infinite;

    private int _originalAmountOfSelections;
    private float _originalWeight;
    #endregion
    [System.Serializable]
    public enum EAmountOfSelections
    {
        Unspecified,
        Infinite,
        HasLimit
    }

    /// <summary>
    /// The snapshot is taken here from the defaults (weight 1, one selection); values assigned
    /// afterwards, for example by Unity deserializing inspector data, are captured only if
    /// PrepareToUse runs again.
    /// </summary>
    public WeightedItem()
    {
        item = default(T);
        weight = 1;
        amountOfSelections = 1;
        allowedSelections = EAmountOfSelections.Infinite;
        PrepareToUse();
    }

    #region Properties
    public T Item
    {
        get
        {
            return item;
        }

        set
        {
            item = value;
        }
    }
    public float Weight
    {
        get
        {
            return weight;
        }

        set
        {
            weight = value;
        }
    }

    public int AmountOfSelections
    {
        get
        {
            return amountOfSelections;
        }

        set
        {
            amountOfSelections = value;
        }
    }

    public EAmountOfSelections AllowedSelections
    {
        get
        {
            return allowedSelections;
        }

        set
        {
            allowedSelections = value;
        }
    }

    public int OriginalAmountOfSelections
    {
        get
        {
            return _originalAmountOfSelections;
        }
    }

    /// <summary>
    /// The setter lets callers change the weight that a reset restores; the original selection
    /// count has no setter and changes only through PrepareToUse.
    /// </summary>
    public float OriginalWeight
    {
        get
        {
            return _originalWeight;
        }

        set
        {
            _originalWeight = value;
        } 
    }
    #endregion
    public void PrepareToUse()
    {
        _originalAmountOfSelections = amountOfSelections;
        _originalWeight = weight;
    }
}
