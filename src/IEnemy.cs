/*
 * Extends the actor contract with an enemy state, its spawn batch, a die flasher, damage-bonus and
 * point awards, and events raised on stagger, attack, defeat, spawn and OnChingazoReceived.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;
using System;

public interface IEnemy : IActor
{
    IEnemyState EnemyState { get; }
    SpawnedEnemyBatchInfo SpawnerBatch { get; }
    ISpriteFlasher DieFlasher { get; }

    void SetEnemyState(IEnemyState state);
    void AwardDamageBonus(IActor offender);
    void AwardDefeatedPoints();
    void AwardStaggeredPoints();
    void EnemyAttacked(IComboChainElement combo);

    UnityGameObject GetGameObject();

    event Action OnStagger;
    event Action<IComboChainElement> OnEnemyAttacked;
    event Action OnEnemyDefeated;
    event Action OnEnemySpawned;
    event Action OnChingazoReceived;
}
