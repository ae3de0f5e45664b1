using System;
using UnityEngineWrapper;

/// <summary>
/// Interfaz para uso de Destructibles (aquello que se puede romper)
/// </summary>
public interface IDestructible : IItem, IPooledObject
{
    IUnityAnimator Anim { get; }
    float CurrentHP { get; }
    Item ToDrop { get; }

    void ReceiveAttack(IActor offender, IComboChainElement comboChain);

    /// <summary>
    /// effect selects which VFX.Effect is created for this destructible.
    /// </summary>
    void CreateVfx(VFX.Effect effect);

    void BeDestroyed();

    UnityGameObject GetGameObject();

    event Action OnReceiveAttack;
    event Action OnDestroy;
}
