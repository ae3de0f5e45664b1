/*
 * Condition whose progress comes from the hero's current HP percent, and which describes in text
 * how its multipliers change a spawn chance.
 */
using UnityEngine;
using Sakura;

public class HeroHPIsLow : BaseConditionMultiplier
{
	#region Methods
    /// <param name="invertProgress">When false means, the closser to Min HP, the greater the progress. When true, the closser to Max HP, the greater the progress.</param>
    public override float GetConditionProgress(bool invertProgress)
    {
        // Not inverted, low HP gives high progress, so HP at 0.25 gives 0.75. Inverted, the same
        // HP gives 0.25.
        return invertProgress ? Hero.Instance.CurrentHpPercent : 1.0f - Hero.Instance.CurrentHpPercent;
    }
    public override string GetConditionProgressDescription(bool invertProgress, float baseWeight, float totalWeight, RangedFloat multipliers)
    {
        // Base chance as a ratio: weight 2 out of a total of 10 gives 0.2.
        float oldSpawnChance = OldSpawnChance(baseWeight, totalWeight);
        if (invertProgress)
        {
            // Each branch passes the opposite flag to NewSpawnChance, which swaps which end of the
            // multipliers feeds the min and max chances.
            RangedFloat newSpawnChance = NewSpawnChance(false, baseWeight, totalWeight, multipliers);
            return "The HIGHER the Hero HP, the greater the spawn chance will be.\nWhen HP is full, the spawn chance will change from \"" + oldSpawnChance + "%\"\n to \"" + newSpawnChance.max + "%\"" +
                    "\nConversely, when it becomes 0 (hypotehically) the spawn chance changes to \"" + newSpawnChance.min + "%\"";
        }
        else
        {
            RangedFloat newSpawnChance = NewSpawnChance(true, baseWeight, totalWeight, multipliers);
            return "The LOWER the Herp HP, the lower the spawn chance will be.\nWhen HP is 0 (hypotehically), the spawn chance will change from \"" + oldSpawnChance + "%\"\n to \"" + newSpawnChance.max + "%\"" +
                "\nConversely, when the HP is full the spawn chance is of \"" + newSpawnChance.min + "%\"";
        }

    }
	#endregion
}
