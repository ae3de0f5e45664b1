/*
 * Variable asset type holding a float, created from the Variable/Float entry at order 3 of the
 * asset menu.
 */
using System;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Please Initialize Variable By Clicking On The Button In The Inspector."
 , menuName = "Variable/Float"
 , order = 3)]
public class SakuraFloatSO : SakuraVariableSO<float>
{
    #region Editor Variables

    #endregion
}
