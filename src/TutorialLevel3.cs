/*
 * Charged-attack tutorial: shows its prompt on the right HUD panel in both languages, counts
 * charged attacks reported through HeroAttackedCharged, and completes once the required count is
 * met.
 */
using UnityEngine;

public class TutorialLevel3 : Tutorial, ITutorialLevel3
{
    #region Fields
    public string chargedAttackTutoTextEn;
    public string chargedAttackTutoTextEs;
    public int requiredChargedAttacks = 2; 
    #endregion

    #region Properties
    public string ChargedAttackTutoTextEn
    {
        get {
            return chargedAttackTutoTextEn;
        }
    }
    public string ChargedAttackTutoTextEs
    {
        get {
            return chargedAttackTutoTextEs;
        }
    }
    public int RequiredChargedAttacks
    {
        get {
            return requiredChargedAttacks;
        }
    }
    public int ChargedAttacksCounter
    {
        get;
        private set;
    } 
    #endregion

    #region Methods
    public override bool Begin()
    {
        // if tutorial "has already been completed" the method will internally 
        // call Completed and won't start the tutorial
        if (!base.Begin())
        {
            return false;
        }
        
        // Reached only when the base did not skip the level; on a skip, the base has already
        // called Completed(false) and Begin returned false above.
        ShowChargedAttackTutorial();

        return true;
    }

    public void ShowChargedAttackTutorial()
    {
        HUD.Instance.Tutorial.MidLine.SetActive(true);
        HUD.Instance.Tutorial.RightSide.SetActive(true);
        HUD.Instance.Tutorial.RightTextEn.text = ChargedAttackTutoTextEn;
        HUD.Instance.Tutorial.RightTextEs.text = ChargedAttackTutoTextEs;
    }

    public override void HeroAttackedCharged()
    {
        base.HeroAttackedCharged();

        ChargedAttacksCounter++;

        // With the default of 2, the second charged attack completes the tutorial, and every later
        // call also meets the check and calls Completed(true) again.
        if (ChargedAttacksCounter >= RequiredChargedAttacks)
        {
            Completed(true);
        }
    } 
    #endregion
}
