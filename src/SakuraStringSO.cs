/*
 * Variable asset type holding a string, created from the Variable/String entry at order 5 of the
 * asset menu.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
 , menuName = "Variable/String"
 , order = 5)]
public class SakuraStringSO : SakuraVariableSO<string>
{
    #region Editor Variables

    #endregion
}
