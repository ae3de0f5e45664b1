using System;
using Sakura;
using UnityEngine;

// here for serialization
[Serializable]
public class ItemEntry : WeightedItemEntry<ItemSO> {}
