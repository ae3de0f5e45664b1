/*
 * On start, gives the hero's transform to every parallax entry that has nothing to track; entries
 * already set keep theirs.
 */
using Sakura;
using UnityEngine;

public class ParallaxManagerHookWithPlayer : MonoBehaviour
{
	void Start()
	{
		Transform heroTransform = Hero.Instance.Tfm.transform;

		ParallaxManager parallaxManager = Singleton<ParallaxManager>.Instance;
		foreach (ParallaxSettings parallaxedItem in parallaxManager.ParallaxedItems)
		{
			if (parallaxedItem.ToCheck == null) parallaxedItem.ToCheck = heroTransform;
		}
	}
}
