/*
 * Float variable wrapper that pairs float values with SakuraFloatSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraFloat : SakuraVariable<float, SakuraFloatSO>
{
    public SakuraFloat():base() { }
}
