using System.Collections.Generic;
using Sakura;
using UnityEngine;

/// <summary>
/// Moves each parallax layer after the frame's movement. An entry waits while it has no ToCheck;
/// ParallaxManagerHookWithPlayer gives such entries the hero.
/// </summary>
public class ParallaxManager : Singleton<ParallaxManager>
{
    public List<ParallaxSettings> ParallaxedItems = new List<ParallaxSettings>();

    private void LateUpdate()
    {
        foreach (ParallaxSettings parallaxedItem in ParallaxedItems)
        {
            if (parallaxedItem.ToCheck != null) parallaxedItem.Move();
        }
    }
}
