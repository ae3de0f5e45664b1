/*
 * Steps an enemy through a combo one node at a time. StartCombo rewinds to the first node. Each
 * Process call ends the current node once its ActionTime has passed, and the orchestrator then
 * plays the next node's animation or, after the last node, tells the enemy state to end the attack
 * with the combo's WaitAfter. StartCombo has to run before Process, because the current node and
 * its start time are only set there.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemyComboChainElement : ComboChainElement
{

}

#region ComboOrchestrator

public class EnemyComboOrchestrator : ComboOrchestrator, IEnemyComboOrchestrator
{
    public IEnemyState enemyState
    {
        get { return _enemyState; }
    }

    private IEnemyState _enemyState;
    /// <summary>
    /// Index of the node to play next, not of the node now playing.
    /// </summary>
    private int currentComboNodeIndex;
    private float comboNodeStartTime;

    public IEnemyComboSettingsSO CurrentCombo { get; set; }

    public EnemyComboOrchestrator(IActor actor,IEnemyState enemyState)
    {
        this.actor = actor;
        SetEnemyState(enemyState);
    }

    public void SetEnemyState(IEnemyState enemyState)
    {
        _enemyState = enemyState;
    }

    /// <summary>
    /// The combo needs at least one node, because the first one is read straight away.
    /// </summary>
    public void StartCombo(IEnemyComboSettingsSO combo)
    {
        CurrentCombo = combo;

        currentComboNodeIndex = 0;
        NextComboNode();
    }

    public void Process()
    {
        if ((Time.time - comboNodeStartTime) > CurrentComboNode.ActionTime)
        {
            ComboNodeEnd();
        }
    }

    public void ComboNodeEnd()
    {
        if (ShouldEndCombo())
        {
            EndCombo();
        }
        else
        {
            NextComboNode();
        }
    }

    public void NextComboNode()
    {
        comboNodeStartTime = Time.time;

        CurrentComboNode = CurrentCombo.ComboChainValues[currentComboNodeIndex];
        _enemyState.enemy.PlayAnimation(CurrentComboNode.AnimationClip.name);

        currentComboNodeIndex++;
    }

    /// <summary>
    /// Checked only after a node has ended. With three nodes the index is 1, 2 and then 3 at the
    /// ends of nodes 0, 1 and 2, so only the last node ends the combo.
    /// </summary>
    public bool ShouldEndCombo()
    {
        return currentComboNodeIndex >= CurrentCombo.ComboChainValues.Count;
    }

    public void EndCombo()
    {
        enemyState.EndAttack(CurrentCombo.WaitAfter);
    }

    public override Vector2 ActorPosition()
    {
        return enemyState.enemy.Position;
    }

    public override int ActorFacingSide()
    {
        return enemyState.enemy.FacingSide;
    }
}

#endregion

[Serializable]
public class EnemyComboSettingsSO : ComboSettingsSO, IEnemyComboSettingsSO
{
    [Tooltip("Minimum distance that a given enemy should be from a character in order to attack it.")]
    [Header("Enemy Behaviour Values")]
    [Space(10)]
    public float minimumAttackDistance = 0.5f;

    [Tooltip("Time the enemy waits after performing this combo attack")]
    public float waitAfter = 1;

    public float MinimumAttackDistance { get { return minimumAttackDistance; } }
    public float WaitAfter { get { return waitAfter; } }
}
