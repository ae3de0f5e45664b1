/*
 * One serializable stage of a graffiti: sprite, score and tint.
 */
using Sakura;
using UnityEngine;

[System.Serializable]
public class GraffitiPhase : CustomBaseClass
{
	public Sprite sprite;
	public int score;
	public Color spriteColor = Color.white;
}
