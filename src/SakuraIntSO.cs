/*
 * Variable asset type holding an int, created from the Variable/Int entry at order 4 of the asset
 * menu.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
 , menuName = "Variable/Int"
 , order = 4)]
public class SakuraIntSO : SakuraVariableSO<int>
{
    #region Editor Variables

    #endregion
}
