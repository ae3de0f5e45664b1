/*
 * Char variable wrapper that pairs char values with SakuraCharSO assets.
 */
using System;
using UnityEngine;

[Serializable]
public class SakuraChar : SakuraVariable<char, SakuraCharSO>
{
    public SakuraChar() : base() { }

}
