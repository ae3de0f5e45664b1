/*
 * Serializable data for one stencil: its sprite, an unlock-flag asset and a spray color, exposed
 * read-only through the interface that StencilsManager hands out.
 */
using UnityEngine;
using Sakura;

[System.Serializable]
public class StencilSettings : CollapsableListItem, IStencilSettings
{
    public Sprite sprite;
    public SakuraBoolSO unlocked;
    public Color canSprayColor;

    public Sprite Spr
    {
        get
        {
            return sprite;
        }
    }

    public SakuraBoolSO Unlocked
    {
        get
        {
            return unlocked;
        }
    }

    public Color CanSprayColor
    {
        get
        {
            return canSprayColor;
        }
    }
}
