/*
 * Declares a combo driver holding the current combo node and attack trigger, with calls to create
 * and remove that node's trigger.
 */
using UnityEngine;

public interface IComboOrchestrator
{
    IActor actor { get; }
    IComboChainElement CurrentComboNode { get; set; }
    IAttackTrigger AtkTrigger { get; set; }

    Vector2 ActorPosition();
    int ActorFacingSide();
    bool IsActorPlayer();

    void CreateComboNodeTrigger();
    void OnHitCallback();
    void RemoveComboNodeTrigger();
}
