/*
 * A mutable integer 2D vector with axis constants and helpers for float length and unit direction;
 * WeightedMatrix uses it as an index where x is the column and y is the row.
 */
using UnityEngine;

public struct IntVector2
{
    #region Fields
    public int x;
    public int y; 
    #endregion

    public float Magnitude
    {
        get
        {
            // Euclidean length: for example, (3, 4) gives sqrt(9 + 16) = 5.
            return Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));
        }
    }
    public Vector2 Normalized
    {
        get
        {
            Vector2 normalized = Vector2.zero;
            float magnitude = Magnitude;
            // For Zero the magnitude is 0, so each component becomes NaN from the float division 0
            // / 0.
            normalized.x = x / magnitude;
            normalized.y = y / magnitude;

            return normalized;
        }
    }

    public static IntVector2 Up { get { return new IntVector2(0, 1); } }
    public static IntVector2 Down { get { return new IntVector2(0, -1); } }
    public static IntVector2 Right { get { return new IntVector2(1, 0); } }
    public static IntVector2 Left { get { return new IntVector2(-1, 0); } }
    public static IntVector2 One { get { return new IntVector2(1, 1); } }
    public static IntVector2 Zero { get { return new IntVector2(0, 0); } }

    #region Methods
    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    } 
    #endregion
}
