/*
 * Extends actor state with enemy steps: initialization with its enemy, a combo orchestrator,
 * appearing, timed waiting, attacking and choosing a combo, ending an attack with a wait, and
 * despawning.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IEnemyState : IActorState
{
    IEnemy enemy { get; }

    EnemyState.State MyState { get; }
    IEnemyComboOrchestrator ComboOrchestrator { get; }

    bool IsTank { get; }

    void Initialize(IEnemy enemy);
    void SetComboOrchestrator(IEnemyComboOrchestrator co);

    void Appear();
    void Appearing();
    void EndAppear();
    void Wait(float waitDuration);
    void EndWait();

    void Attack();
    void AttackChooseCombo();
    void EndAttack(float waitAfter);

    void Despawn();
}
