/*
 * Settings asset holding the ordered graffiti phases and a time value. MaxImageSize scans the
 * phases for the largest world-space width and height.
 */
using Sakura;
using System.Collections.Generic;
using UnityEngine;

public class GraffitiSettingsSO : CustomScriptableObject
{
	[HideInInspector]
	public List<GraffitiPhase> spriteProgression;

	public float timeBeforeUnremovable;

    public Vector2 MaxImageSize
    {
        get
        {
            float maxWidth = 0f;
            float maxHeight = 0f;
            Vector2 currentSizes = Vector2.zero;

            // Width and height are maximised separately, so the result can mix two sprites: phases
            // 2x1 and 1x3 give 2x3. Phases without a sprite are skipped, and an empty list gives
            // (0,0).
            foreach (GraffitiPhase phase in this.spriteProgression)
            {
                if(phase.sprite == null)
                {
                    continue;
                }

                // Compare the value to save the largest one.
                currentSizes = phase.sprite.GetWorldSpaceUnitSize();
                if (maxWidth < currentSizes.x) maxWidth = currentSizes.x;
                if (maxHeight < currentSizes.y) maxHeight = currentSizes.y;
            }

            return new Vector2(maxWidth, maxHeight);
        }
    }
}
