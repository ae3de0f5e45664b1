/*
 * Double variable wrapper that pairs double values with SakuraDoubleSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraDouble : SakuraVariable<double, SakuraDoubleSO>
{
    public SakuraDouble() : base() { }
}
