using Sakura;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A play area built from rectangles: points must lie in some valid area and in no invalid area.
/// </summary>
[System.Serializable]
public class CompoundArea2D : CustomMonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    public bool _debug_drawOnScene;

    [HideInInspector]
    public List<RectangleArea2D> validAreas = new List<RectangleArea2D>();
    [HideInInspector]
    public List<RectangleArea2D> invalidAreas = new List<RectangleArea2D>();

    public List<RectangleArea2D> ValidAreas{ get { return this.validAreas; } }
    public List<RectangleArea2D> InvalidAreas { get { return this.invalidAreas; } }

    /// <summary>
    /// Samples only the first valid area, repeating until the point passes both checks.
    /// </summary>
    public Vector2 RandomPointWithinFirstValidAreaInList
    {
        get
        {
            Vector2 point = Vector2.zero;

            // Make sure the point is within a valid area.
            do
            {
                point = new Vector2(RandomXWithinArea, RandomYWithinArea);
            } while (!IsInsideAllowedArea(point) || IsInsideInvalidArea(point));

            return point;
        }
    }

    /// <summary>
    /// Picks an area uniformly, not by size, and ignores invalid areas; throws on an empty list.
    /// </summary>
    public Vector2 RandomPointWithinRandomValidArea
    {
        get
        {
            // Get a random area.
            int index = UnityEngine.Random.Range(0, validAreas.Count);
            RectangleArea2D randomArea = validAreas[index];

            // Return a random point within that area.
            return new Vector2(GetRandomXWithinArea(randomArea), GetRandomYWithinArea(randomArea));
        }
    }

    /// <summary>
    /// Centre of the first valid area, e.g. corner (2, 1) with size (6, 4) gives (5, 3).
    /// </summary>
    public Vector2 ValidMiddle
    {
        get
        {
            RectangleArea2D validArea = validAreas[0];
            Vector3 point = validArea.BottomLeftLimit.position;
            point.x += validArea.AreaDimensions.x / 2f;
            point.y += validArea.AreaDimensions.y / 2f;

            return point;
        }
    }

    private float RandomXWithinArea
    {
        get
        {
            return GetRandomXWithinArea(validAreas[0]);
        }
    }

    private float RandomYWithinArea
    {
        get
        {
            return GetRandomYWithinArea(validAreas[0]);
        }
    }

    #region ValidAreas
    /// <summary>
    /// Debug Method, used to draw all the valid areas added to the CompoundArea2D.
    /// </summary>
    public void DrawValidAreas()
    {
        foreach (RectangleArea2D area in validAreas)
        {
            area.DrawArea(Color.green);
        }
    }
    #endregion

    #region InvalidAreas
    /// <summary>
    /// Debug Method, used to draw all the invalid areas added to the CompoundArea2D.
    /// </summary>
    public void DrawInvalidAreas()
    {
        foreach (RectangleArea2D area in invalidAreas)
        {
            area.DrawArea(Color.red);
        }
    }
    #endregion

    #region GetRandomPointWithinArea
    /// <summary>
    /// Returns a random X value within the area.
    /// </summary>
    /// <param name="area">RectangleArea2D in which to get a random X position.</param>
    /// <returns>The random value.</returns>
    public float GetRandomXWithinArea(RectangleArea2D area)
    {
        return UnityEngine.Random.Range(area.BottomLeftLimit.position.x, area.TopRightLimit.position.x);
    }

    /// <summary>
    /// Returns a random Y value within the area.
    /// </summary>
    public float GetRandomYWithinArea(RectangleArea2D area)
    {
        return UnityEngine.Random.Range(area.BottomLeftLimit.position.y, area.TopRightLimit.position.y);
    }
    #endregion

    /// <summary>
    /// Picks a random valid area large enough for toFit and a point where toFit stays fully inside
    /// it.
    /// </summary>
    public Vector2 GetRandomPointWithinValidAreasThatFits(Vector2 toFit, out RectangleArea2D containerArea)
    {
        Vector2 point = Vector2.zero;

        List<RectangleArea2D> possibleAreas = new List<RectangleArea2D>();

        foreach (RectangleArea2D validArea in ValidAreas)
        {
            if (toFit.FitsInside(validArea.AreaDimensions))
            {
                possibleAreas.Add(validArea);
            }
        }

        // When nothing fits, containerArea is null and the returned point is zero; callers must
        // check containerArea.
        if (possibleAreas.Count <= 0)
        {
            containerArea = null;
            return point;
        }

        int index = UnityEngine.Random.Range(0, possibleAreas.Count);
        RectangleArea2D container = possibleAreas[index];
        containerArea = container;

        return container.GetRandomAreaToFit(toFit);
    }

    /// <summary>
    /// The threshold widens every area on all sides by that amount.
    /// </summary>
    public bool IsInsideAllowedArea(Vector2 toCheck, float allowedThreshold = 0f)
    {
        // Check if it's within any of the allowed areas.
        foreach (RectangleArea2D allowedArea in validAreas)
        {
            if (allowedArea.IsInsideArea(toCheck, allowedThreshold)) return true;
        }

        // Not within any of the allowed areas added.
        return false;
    }

    public bool IsInsideInvalidArea(Vector2 toCheck, float allowedThreshold = 0f)
    {
        // Check if it's within any of the invalid areas.
        foreach (RectangleArea2D forbiddenArea in invalidAreas)
        {
            if (forbiddenArea.IsInsideArea(toCheck, allowedThreshold)) return true;
        }

        // Not within any of the invalid areas added.
        return false;
    }

    /// <summary>
    /// Only the first valid area clamps; with no valid areas the result is the origin.
    /// </summary>
    public Vector2 ClampInsideArea(Vector2 toClamp)
    {
        if (validAreas.Count <= 0)
        {
            return Vector2.zero;
        }

        Vector2 clampedValues = Vector2.zero;
        clampedValues.x = Mathf.Clamp(toClamp.x, validAreas[0].BottomLeftLimit.transform.position.x, validAreas[0].TopRightLimit.transform.position.x);
		clampedValues.y = Mathf.Clamp(toClamp.y, validAreas[0].BottomLeftLimit.transform.position.y, validAreas[0].TopRightLimit.transform.position.y);
		
        return clampedValues;
    }
}
