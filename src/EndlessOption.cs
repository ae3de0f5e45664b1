/*
 * Inspector-editable rule for endless levels: once a kill count is reached, it shifts the item box
 * spawn chance and the spawn attempt interval, either a single time or again at a fixed kill
 * spacing.
 */
using Sakura;
using System;
using UnityEngine;

[Serializable]
public class EndlessOption : CollapsableListItem
{
	#region definitions
	public enum EProgressionType
	{
		OneTimeChange,
		Repeatable,
	}
	#endregion
	#region attributes
	[SerializeField]
	[Range(-100, 100)]
	private int increaseSpawnChanceByPercent;
	[Tooltip("Determines the amount of enemies that need to be defeated for the value increase options to kick in.")]
	public int requiredAmountOfKills;
	/// <summary>
	/// Added as is to the attempt interval in seconds, so a negative value shortens it.
	/// </summary>
	[Tooltip("Determines how long in seconds the countdown before attempting to spawn an item box will increase or decrease.")]
	public float increaseRandomSpawnTimer;
	[Tooltip("Determines the type of progression that will be used. Essentially determines if the settings will be reissuable or not.")]
	public EndlessChange.EProgressionType progressionType;
	[Tooltip("Amount of kills that need to be reached after requiredAmountOfKills for the difficulty to increase by the specified amounts.\n\ni.e. If requiredAmountOfKills is 5, and this value is 2, that means that when 7, 9, 11, 13 [...] kills are reached, the cost and allowed enemies will increase by the specified amounts.")]
	public int requiredAmountOfRepetitionKills;
	#endregion
	#region properties
	public float IncreaseSpawnChance
	{
		get
		{
			// Turns the whole-number percent into a fraction: 25 gives 0.25 and -100 gives -1.0.
			return increaseSpawnChanceByPercent / 100.0f;
		}
	}
	#endregion
}
