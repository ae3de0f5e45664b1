/*
 * Serializable weighted entry whose item is a CrateSO; it adds no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class CrateEntry: WeightedItemEntry<CrateSO>
{
}
