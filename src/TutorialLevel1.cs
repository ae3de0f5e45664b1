/*
 * First tutorial: shows a movement prompt and counts hero move calls, then switches to an attack
 * prompt and counts attacks until enough are made. English and Spanish texts are always set
 * together on the same HUD panel.
 */
using UnityEngine;

public class TutorialLevel1 : Tutorial, ITutorialLevel1
{
    #region Fields
    public string moveTutoTextEn;
    public string moveTutoTextEs;
    public string attackTutoTextEn;
    public string attackTutoTextEs;
    /// <summary>
    /// Counted once per HeroMoved call, so 100 means 100 move events, not a duration.
    /// </summary>
    public int requiredMoveFrames = 100;
    public int requiredAttacks = 3;
    #endregion

    #region Properties
    public string MoveTutoTextEn
    {
        get {
            return moveTutoTextEn;
        }
    }
    public string MoveTutoTextEs
    {
        get {
            return moveTutoTextEs;
        }
    }
    public string AttackTutoTextEn
    {
        get {
            return attackTutoTextEn;
        }
    }
    public string AttackTutoTextEs
    {
        get {
            return attackTutoTextEs;
        }
    }
    public int RequiredMoveFrames
    {
        get {
            return requiredMoveFrames;
        }
    }
    public int RequiredAttacks
    {
        get {
            return requiredAttacks;
        }
    }
    public int MoveCounter
    {
        get;
        private set;
    }
    public int AttackCounter 
    {
        get; 
        private set;
    }
    public bool OnAttackTutorial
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

        // Keeps attacks made during the move step from counting.
        OnAttackTutorial = false;

        ShowMoveTutorial();

        return true;
    }

    public void ShowMoveTutorial()
    {
        HUD.Instance.Tutorial.MidLine.SetActive(true);
        HUD.Instance.Tutorial.LeftSide.SetActive(true);

        // set left tutorial
        HUD.Instance.Tutorial.LeftTextEn.text = MoveTutoTextEn;
        HUD.Instance.Tutorial.LeftTextEs.text = MoveTutoTextEs;
    }

    public override void HeroMoved()
    {
        base.HeroMoved();

        MoveCounter++;

        // The counter keeps rising past the threshold, so with 100 required, moves 100, 101 and
        // onward each run ShowAttackTutorial again.
        if (MoveCounter >= RequiredMoveFrames)
        {
            ShowAttackTutorial();
        }
    }

    public void ShowAttackTutorial()
    {
        OnAttackTutorial = true;

        HUD.Instance.Tutorial.LeftSide.SetActive(false);
        HUD.Instance.Tutorial.RightSide.SetActive(true);

        // set right tutorial
        HUD.Instance.Tutorial.RightTextEn.text = AttackTutoTextEn;
        HUD.Instance.Tutorial.RightTextEs.text = AttackTutoTextEs;
    }

    public override void HeroAttacked()
    {
        base.HeroAttacked();

        // Attacks before the switch are ignored: three early attacks leave AttackCounter at 0.
        if (!OnAttackTutorial)
        {
            return;
        }

        AttackCounter++;

        // With requiredAttacks 3, the third attack after the switch calls Completed(true), which
        // raises the stored tutorial-level record.
        if (AttackCounter >= RequiredAttacks)
        {
            Completed(true);
        }
    } 
    #endregion
}
