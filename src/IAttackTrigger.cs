/*
 * Declares a pooled attack hit area exposing its wrapped object, rigidbody, animator, box and
 * circle colliders, the attacking actor, its combo element, a multi-hit time and the enemies
 * already hit. OnTriggerStay2D is Unity's trigger callback. Hit handling is split into detect,
 * can-hit and hit methods for enemies, destructible items and the hero. IgnoreCollider defaults to
 * ignoring the given collider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngineWrapper;

public interface IAttackTrigger : IPooledObject
{
    IUnityGameObject GO { get; }
    IUnityTransform Tfm { get; }
    IUnityRigidbody2D Rbody { get; }
    IUnityAnimator Anim { get; }
    IUnityBoxCollider2D BoxCol { get; }
    IUnityCircleCollider2D CircleCol { get; }

    IActor actor { get; set; }
    bool PlayerAttack { get; }
    bool AlreadyHitHero { get; }
    List<Collider2D> HitEnemies { get; }
    IComboChainElement ComboChain { get; set; }
    float MultiHitTime { get; }
    bool DamageDisabled { get; }
    IFollow Follow { get; }
    
    void Initialize(UnityAction OnHitCallback = null);

    void BasicSetup(Vector2 position, IActor actor,
        IComboChainElement comboChain);

    /// <summary>
    /// Two Setup overloads: this one takes a Vector2 size and the next a float radius; BasicSetup
    /// takes neither.
    /// </summary>
    void Setup(Vector2 position, IActor actor,
        IComboChainElement comboChain, Vector2 size);

    void Setup(Vector2 position, IActor actor,
        IComboChainElement comboChain, float radius);

    void OnTriggerStay2D(Collider2D collision);

    bool DetectedHitToEnemy(Collider2D collision);
    bool CanHitEnemy(Collider2D other);
    void HitEnemy(Collider2D other);
    bool DetectedHitToDestructableItem(Collider2D other);
    bool CanHitDestructableItem(Collider2D other);
    void HitDestructableItem(Collider2D other);
    bool CanHitHero(Collider2D other);
    void HitHero(Collider2D other);
    bool DetectedHitToHero(Collider2D collision);

    void IgnoreCollider(Collider2D other, bool ignore = true);

    void Deactivate();
}
