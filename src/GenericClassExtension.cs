/*
 * Typed wrapper over ICloneable.Clone that casts the result back to the caller's type; how deep
 * the copy goes depends on that type's Clone.
 */
using System;
using UnityEngine;

public static class GenericClassExtension {
	public static T GetDeepClone<T>(this T thisClass) where T : class, ICloneable {
		return (T)thisClass.Clone();
	}
}
