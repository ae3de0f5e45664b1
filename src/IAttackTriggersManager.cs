/*
 * Exposes an object pool and a random audio clip set for hits.
 */
using Sakura;
using UnityEngine;
using UnityEngine.Events;

public interface IAttackTriggersManager
{
    IObjectPool Pool { get; }

    IRandomAudioClipSO OnHitClips { get; }
}
