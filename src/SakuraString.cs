/*
 * String variable wrapper that pairs string values with SakuraStringSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraString : SakuraVariable<string, SakuraStringSO>
{
    public SakuraString() : base() { }
}
