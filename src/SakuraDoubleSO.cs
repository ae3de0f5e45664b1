/*
 * Variable asset type holding a double, created from the Variable/Double menu entry.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
, menuName = "Variable/Double"
, order = 7)]
public class SakuraDoubleSO : SakuraVariableSO<double>
{
}
