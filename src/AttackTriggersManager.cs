/*
 * Exposes the attack trigger pool and on-hit audio clips through interface properties, and
 * registers itself in ServiceLocator on Awake so other code can reach it.
 */
using UnityEngine;
using Sakura;

public class AttackTriggersManager : Singleton<AttackTriggersManager>, IAttackTriggersManager
{
    public ObjectSpawner attackTriggerSpawner;
    [SerializeField]
    private RandomAudioClipSO onHitClips;

    public IObjectPool Pool
    {
        get
        {
            return attackTriggerSpawner;
        }
    }

    public IRandomAudioClipSO OnHitClips
    {
        get
        {
            return onHitClips;
        }
    }

    private void Awake()
    {
        ServiceLocator.AttackTriggersManager = this;
    }
}
