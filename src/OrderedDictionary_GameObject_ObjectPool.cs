using UnityEngine;
using Rotorz.Extras.Collections;

/// <summary>
/// Editor wrapper type the Rotorz EditableEntry attribute needs for the dictionary below.
/// </summary>
public sealed class EditableOrderedDictionary_GameObject_ObjectPool : EditableEntry<OrderedDictionary_GameObject_ObjectPool>
{
}

/// <summary>
/// Ordered dictionary using the pooled prefab as the key and its pool as the value.
/// </summary>
[System.Serializable]
[EditableEntry(typeof(EditableOrderedDictionary_GameObject_ObjectPool))]
public sealed class OrderedDictionary_GameObject_ObjectPool : OrderedDictionary<GameObject, ObjectPool>
{
}
