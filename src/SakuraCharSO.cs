/*
 * Variable asset type holding a char, created from the Variable/Char menu entry.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
 , menuName = "Variable/Char"
 , order = 8)]
public class SakuraCharSO : SakuraVariableSO<char>
{
}
