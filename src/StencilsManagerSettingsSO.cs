/*
 * Asset holding the full, ordered stencil list that StencilsManager indexes and filters by unlock
 * state.
 */
using Sakura;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StencilsManagerSettingsSO : CustomScriptableObject
{
    #region Fields
    [HideInInspector]
    public List<StencilSettings> stencils = new List<StencilSettings>();
    #endregion
}
