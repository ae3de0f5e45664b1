/*
 * Declares the contract for an actor's behaviour state: a ProcessState entry point, steps for
 * waiting, moving, attacking, staggering and dying, and a projectile launch taking a pool,
 * position and floor height.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IActorState
{
    IActor actor { get; }

    float ComboForceDamp { get; }

    void ProcessState();

    void Waiting();

    void Move();

    void Moving();

    void Attacking();
    void AttackTriggerBegin();
    void AttackTriggerEnd();
    void ApplyComboForce();

    void InterruptAttack();

    IProjectile AttackLaunchProjectile(
        IObjectPool pool, Vector2 pos, float floorY);

    void Stagger(Vector2 impulse, float breakDamp);

    void Staggering();

    void EndStagger();

    void Die(Vector2 impulse, float breakDamp);

    void Dying();

    void EndDie();
}
