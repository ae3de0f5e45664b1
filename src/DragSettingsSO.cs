/*
 * Tuning for the left-screen drag input: the origin and direction helper sprites, whether the left
 * half's center is the origin, whether GUI fingers are ignored, and the world-space cap on the
 * direction sprite's distance.
 */
using Sakura;
using UnityEngine;

public class DragSettingsSO : CustomScriptableObject
{
    public Sprite movementSprite;
    public Sprite originSprite;

    [Tooltip("When enabled, the dragging action on the left side of the screen will always have the center of the left side as the origin position.")]
    public bool useCenterOfLeftSideAsOrigin;

    [Tooltip("Should the drag action ignore fingers that started over a piece of GUI?")]
    public bool ignoreGuiFingers = true;

    public bool useHelperSprites = true;

    public float movementHelperMaxMagnitude = 0.14f;
}
