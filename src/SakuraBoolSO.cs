/*
 * Variable asset type holding a bool, created from the Variable/Boolean entry at order 2 of the
 * asset menu.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
               , menuName = "Variable/Boolean"
               , order = 2)]
public class SakuraBoolSO : SakuraVariableSO<bool>
{
    #region Editor Variables

    #endregion
}
