/*
 * Holds one step of endless-level difficulty: once the kill count set here is reached, the maximum
 * spawn value and the allowed enemy count rise by the given amounts, either once or, for
 * Repeatable, again at each further interval of kills. Clone makes a member-wise copy, and since
 * every field is a value type the copy shares nothing with its source.
 */
using System;
using Sakura;
using UnityEngine;

[Serializable]
public class EndlessChange : CollapsableListItem, ICloneable
{
    public enum EProgressionType 
    {
        OneTimeChange,
        Repeatable,
    }

    [Tooltip("Determines the amount of enemies that need to be defeated for the value increase options to kick in.")]
    public int requiredAmountOfKills;
    [Tooltip("Determines the amount of units that the \"MAX SPAWN VALUE\" will be increased by (can be negative) once the requiredAmountOfKills mark has been reached.\n\nThis determines the max amount of COST of enemies that can be at once at the screen.")]
    public int increaseMaxSpawnValue; // MaxSpawnValue
    [Tooltip("Determines the amount of units that the \"MAX AMOUNT OF ALLOWED ENEMIES\"\n\nThis determines the max amount of enemies that can be at the screen at once.")]
    public int increaseMaxAmountOfAllowedEnemies; // MaxEnemiesAmount

    [Tooltip("Determines the type of progression that will be used. Essentially determines if the progress \"rewards\" will be reissuable or not.")]
    public EProgressionType progressionType;

    [Tooltip("Amount of kills that need to be reached after requiredAmountOfKills for the difficulty to increase by the specified amounts.\n\ni.e. If requiredAmountOfKills is 5, and this value is 2, that means that when 7, 9, 11, 13 [...] kills are reached, the cost and allowed enemies will increase by the specified amounts.")]
    public int requiredAmountOfRepetitionKills;

    /// <summary>
    /// Both increments default to 1, so a new entry is not caught by the EnemySpawnSO check for
    /// entries whose two increments are both zero.
    /// </summary>
    public EndlessChange()
    {
        increaseMaxSpawnValue = 1;
        increaseMaxAmountOfAllowedEnemies = 1;
    }

    public object Clone()
    {
        return this.MemberwiseClone();
    }
}
