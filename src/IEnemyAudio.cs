/*
 * Declares audio hooks named after four IEnemy events: chingazo received, attacked, defeated and
 * spawned.
 */
using SollaVik.Audio;
using UnityEngine;

public interface IEnemyAudio
{
    void OnChingazoReceived();
    void OnEnemyAttacked(IComboChainElement combo);
    void OnEnemyDefeated();
    void OnEnemySpawned();
}
