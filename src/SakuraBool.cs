/*
 * Bool variable wrapper that pairs bool values with SakuraBoolSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraBool : SakuraVariable<bool, SakuraBoolSO>
{
    public SakuraBool() : base() { }

}
