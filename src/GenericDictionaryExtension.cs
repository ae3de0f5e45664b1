/*
 * Builds a new dictionary by calling Clone on every key and every value and adding the pairs in
 * enumeration order. An empty source gives an empty dictionary, a null value throws when Clone is
 * called on it, and Add throws if two cloned keys compare equal.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class GenericDictionaryExtension {
	public static Dictionary<TKey, TValue> GetDeepClone<TKey, TValue>(this Dictionary<TKey, TValue> dictionary) where TKey : ICloneable where TValue : ICloneable {
		Dictionary<TKey, TValue> newDictionary = new Dictionary<TKey, TValue>();
		TKey cloneKey = default (TKey);
		TValue cloneValue = default (TValue);
		foreach (KeyValuePair<TKey, TValue> entry in dictionary) {
			cloneKey = (TKey)entry.Key.Clone();
			cloneValue = (TValue)entry.Value.Clone();
			newDictionary.Add(cloneKey, cloneValue);
		}
		return newDictionary;
	}
}
