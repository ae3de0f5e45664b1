/*
 * Cuts a float to the given number of decimals, rounding toward zero; for example, 3.789 with 2
 * digits gives 3.78 and -3.789 gives -3.78.
 */
using System;
using UnityEngine;

public static class FloatExtension {
	public static float Truncate(this float value, int digits) {
		double mult = Math.Pow(10.0, digits);
		double result = Math.Truncate(mult * value) / mult;
		return (float)result;
	}
}
