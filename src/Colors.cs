/*
 * Shared colors; transparent is white with alpha 0.
 */
using Sakura;
using UnityEngine;

public static class Colors
{
    public static Color transparent = new Color(1, 1, 1, 0);
}
