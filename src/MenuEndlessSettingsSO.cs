/*
 * Texts and sprite shown once all endless release missions are cleared, plus the pending-reward
 * label.
 */
using Sakura;
using UnityEngine;

public class MenuEndlessSettingsSO : CustomScriptableObject
{
    public Sprite allRewardsUnlockedSprite;
    public string allRewardsUnlockedTitle = "All Rewards Unlocked";
    [TextArea(2,3)]
    public string allRewardsUnlockedDescription = "You have acquired every possible item from this endless level. Way to go!";
    public string nextReward = "Next Reward:";
}
