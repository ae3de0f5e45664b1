using System;
using Lean.Touch;
using UnityEngine;

/// <summary>
/// Splits the screen at half its width; the Vector3 and LeanFinger overloads treat the center line
/// differently.
/// </summary>
public class TouchInformation
{
    public enum InitialScreenArea
    {
        Unspecified,
        Left,
        Right
    }

    public static bool IsWithinDesignatedSide(Vector3 toCheck,
        InitialScreenArea areaThatShouldBeTouched)
    {
        switch (areaThatShouldBeTouched)
        {
            // Within 0.01 px of the midline counts as Left, and the midline is never Right in this
            // overload.
            case InitialScreenArea.Left:
                //If the touch position is less than the
                //half of the screen, then it is "well-placed".
                //no check if the touch position is equal to the half of the
                // screen either, though, since it doesn't matter
                // in this kind of projects (it's not like a panel
                // button that needs a tolerance of 1px or something
                return toCheck.x < Screen.width / 2f || Math.Abs(toCheck.x - Screen.width/2f) < 0.01f;
            case InitialScreenArea.Right:
                //If the touch position is greater than the
                //half of the screen, then it is "well-placed"
                return toCheck.x > Screen.width / 2f;
            default:
                return false;
        }
    }

    public static bool IsWithinDesignatedSide(LeanFinger toCheck,
        InitialScreenArea areaThatShouldBeTouched)
    {
        switch (areaThatShouldBeTouched)
        {
            // In the finger overload, x exactly at the midline passes both Left and Right.
            case InitialScreenArea.Left:
                //If the touch position is less than the
                //half of the screen, then it is "well-placed".
                //no check if the touch position is equal to the half of the
                // screen either, though, since it doesn't matter
                // in this kind of projects (it's not like a panel
                // button that needs a tolerance of 1px or something
                return toCheck.ScreenPosition.x <= Screen.width / 2f;
            case InitialScreenArea.Right:
                //If the touch position is greater than the
                //half of the screen, then it is "well-placed"
                return toCheck.ScreenPosition.x >= Screen.width / 2f;
            default:
                return false;
        }
    }

    /// <summary>
    /// Arguments are passed as (dx, dy), not the usual (dy, dx), so the angle is measured clockwise
    /// from up.
    /// </summary>
    public static float GetRadiansBetweenPoints(Vector2 start, Vector2 end)
    {
        return Mathf.Atan2(end.x - start.x, end.y - start.y);
    }
    
    public static float GetDegreesBetweenPoints(Vector2 start, Vector2 end)
    {
        return GetRadiansBetweenPoints(start, end) * Mathf.Rad2Deg;
    }
}
