/*
 * Results-screen data: normal and endless completion sprites plus AddBonus's delay in seconds.
 */
#region USING
using Sakura;
using UnityEngine;
#endregion

public class MenuLevelResultsSettingsSO : CustomScriptableObject
{
	#region INSPECTOR
	public Sprite endlessLevelCompleteGraphic;
	public Sprite normalLevelCompleteGraphic;
	public float addBonusDelay = .6f;
	#endregion
}
