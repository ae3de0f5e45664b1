/*
 * Returns a new list holding the Clone result of each element, in the same order; an empty list
 * gives an empty list, and a null element throws.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class GenericListExtension {
	public static List<TValue> GetDeepClone<TValue>(this List<TValue> list) where TValue : ICloneable {
		List<TValue> newList = new List<TValue>();
		TValue cloneValue = default(TValue);
		foreach (TValue entry in list) {
			cloneValue = (TValue)entry.Clone();
			newList.Add(cloneValue);
		}
		return newList;
	}
}
