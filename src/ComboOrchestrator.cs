/*
 * Spawns the attack trigger for the current combo node, taking offset and collider shape from the
 * node's template object, and holds that trigger until it is replaced or removed; subclasses
 * supply the actor's position, facing and player flag.
 */
using UnityEngine;
using UnityEngine.Events;

public class ComboOrchestrator : IComboOrchestrator 
{
    public ComboOrchestrator()
    { }

    public IActor actor { get; protected set; }

    public IAttackTrigger AtkTrigger { get; set; }
    public IComboChainElement CurrentComboNode { get; set; }


    public virtual Vector2 ActorPosition()
    {
        return Vector2.zero;
    }
    public virtual int ActorFacingSide()
    {
        return 0;
    }
    public virtual bool IsActorPlayer()
    {
        return false;
    }

    /// <summary>
    /// The template's local x is mirrored by the facing side. Example: offset (1.5, 0.2), facing
    /// -1, actor at (10, 0) gives (8.5, 0.2). A template with a box collider sets a box size,
    /// otherwise its circle radius is used. Any previous trigger is despawned first.
    /// </summary>
    public void CreateComboNodeTrigger()
    {
        GameObject triggerObj = CurrentComboNode.AttackTrigger;
        Vector3 pos = triggerObj.transform.localPosition;
        pos.x *= ActorFacingSide();
        Vector2 triggerPos = ActorPosition() + (Vector2)pos;

        var box = triggerObj.GetComponent<BoxCollider2D>();
        var circle = triggerObj.GetComponent<CircleCollider2D>();

        RemoveComboNodeTrigger();

        GameObject triggerInst = AttackTriggersManager.Instance.attackTriggerSpawner.Spawn();

        AtkTrigger = triggerInst.GetComponent<AttackTrigger>();
        AtkTrigger.Initialize(OnHitCallback);

        if (box != null)
        {
            AtkTrigger.Setup(triggerPos, actor, CurrentComboNode, box.size);
        }
        else
        {
            AtkTrigger.Setup(triggerPos, actor, CurrentComboNode, circle.radius);
        }
    }

    public virtual void OnHitCallback()
    {
    }

    public void RemoveComboNodeTrigger()
    {
        if (AtkTrigger != null)
        {
            AtkTrigger.Deactivate();
        }

        AtkTrigger = null;
    }
}
