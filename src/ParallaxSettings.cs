using System;
using UnityEngine;

/// <summary>
/// One parallax layer: it moves by speed times the movement of ToCheck (0 stays put, 1 moves
/// along with it).
/// </summary>
[Serializable]
public class ParallaxSettings
{
    public Transform Layer;
    public Vector2 Speed = new Vector2(0.5f, 0f);
    [Tooltip("The transform whose movement drives the layer, such as the camera. Left empty, the hero is used.")]
    public Transform ToCheck;

    private Transform lastChecked;
    private Vector3 lastPosition;

    /// <summary>
    /// The first call after ToCheck changes only records its position.
    /// </summary>
    public void Move()
    {
        if (ToCheck != lastChecked)
        {
            lastChecked = ToCheck;
            lastPosition = ToCheck.position;
            return;
        }
        Vector3 moved = ToCheck.position - lastPosition;
        lastPosition = ToCheck.position;
        Layer.position += new Vector3(moved.x * Speed.x, moved.y * Speed.y, 0f);
    }
}
