/*
 * Extends the combo orchestrator with an enemy state and the current combo settings, plus calls to
 * start, process, advance and end a combo.
 */
using UnityEngine;

public interface IEnemyComboOrchestrator : IComboOrchestrator
{
    IEnemyState enemyState { get; }
    IEnemyComboSettingsSO CurrentCombo { get; set; }

    void SetEnemyState(IEnemyState es);
    void StartCombo(IEnemyComboSettingsSO combo);
    void Process();
    void ComboNodeEnd();
    void NextComboNode();
    bool ShouldEndCombo();
    void EndCombo();
}
