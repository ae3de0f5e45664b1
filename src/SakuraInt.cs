/*
 * Int variable wrapper that pairs int values with SakuraIntSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraInt : SakuraVariable<int, SakuraIntSO>
{
    public SakuraInt() : base() { }
}
