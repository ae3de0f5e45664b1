/*
 * Base actor state whose hooks for waiting, moving, attacking, staggering and dying are all empty,
 * so subclasses override only what they need; Actor.FixedUpdate calls ProcessState each unpaused
 * physics step.
 */
using UnityEngine;
using Sakura;

#region Actor State
public class ActorState : CustomMonoBehaviour, IActorState
{ 
    public IActor actor { get; protected set; }

    #region Variables
    public virtual float ComboForceDamp { get; protected set; }
    #endregion

    #region Interfaz
    public virtual void ProcessState()
    { }
    public virtual void Waiting()
    { }
    public virtual void Move()
    { }
    public virtual void Moving()
    { }
    public virtual void Attack()
    { }
    public virtual void Attacking()
    { }
    public virtual void AttackTriggerBegin()
    { }
    public virtual void AttackTriggerEnd()
    { }
    public virtual void ApplyComboForce()
    { }
    public virtual void InterruptAttack()
    { }
    /// <summary>
    /// Spawns a projectile from the given pool and launches it as fired by this state's actor from
    /// pos, with floorY as its floor line, then returns it. The pooled object must carry an
    /// IProjectileAttack component.
    /// </summary>
    public virtual IProjectile AttackLaunchProjectile(IObjectPool pool, Vector2 pos, float floorY)
    {
        GameObject projObj = pool.Spawn();
        IProjectileAttack proj = projObj.GetComponent<IProjectileAttack>();

        proj.Launch(actor, pos, floorY);

        return proj;
    }
    public virtual void Stagger(Vector2 impulse, float breakDamp)
    { }
    public virtual void Staggering()
    { }
    public virtual void EndStagger()
    { }
    public virtual void Die(Vector2 impulse, float breakDamp)
    { }
    public virtual void Dying()
    { }
    public virtual void EndDie()
    { }
    #endregion
}
#endregion
