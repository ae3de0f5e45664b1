/*
 * Dodge tutorial: shows the dodge prompt in both languages plus the HUD dodge element, counts hero
 * dodges, and completes once the required number is reached.
 */
using UnityEngine;

public class TutorialLevel2 : Tutorial, ITutorialLevel2
{
    #region Fields
    public string dodgeTutoTextEn;
    public string dodgeTutoTextEs;
    public int requiredDodges = 2; 
    #endregion

    #region Properties
    public string DodgeTutoTextEn
    {
        get {
            return dodgeTutoTextEn;
        }
    }
    public string DodgeTutoTextEs
    {
        get {
            return dodgeTutoTextEs;
        }
    }
    public int RequiredDodges
    {
        get {
            return requiredDodges;
        }
    }
    public int DodgesCounter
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

        ShowDodgeTutorial();

        return true;
    }

    public void ShowDodgeTutorial()
    {
        HUD.Instance.Tutorial.MidLine.SetActive(true);
        HUD.Instance.Tutorial.LeftSide.SetActive(true);
        HUD.Instance.Tutorial.LeftTextEn.text = DodgeTutoTextEn;
        HUD.Instance.Tutorial.LeftTextEs.text = DodgeTutoTextEs;

        HUD.Instance.Tutorial.Dodge.SetActive(true);
    }

    public override void HeroDodged()
    {
        base.HeroDodged();

        // With the default of 2, the second dodge calls Completed(true), and any later dodge also
        // meets the check and calls it again.
        DodgesCounter++;

        if (DodgesCounter >= RequiredDodges)
        {
            Completed(true);
        }
    } 
    #endregion
}
