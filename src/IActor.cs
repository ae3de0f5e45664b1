/*
 * Declares the contract for a game character built on wrapped Unity components: its object,
 * transform, 2D rigidbody, animator, sprite renderers and vulnerable collider, plus its state
 * object, hit points, facing side, pool, floor height and start and pause flags. Its operations
 * cover receiving attacks and their visual effects, being staggered or defeated with an impulse
 * and damping value, impulse handling, keeping a position inside the level, tinting, pausing and
 * animation playback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public interface IActor
{
    IUnityGameObject GO { get; }
    IUnityTransform Tfm { get; }
    IUnityRigidbody2D Rbody { get; }
    IUnityAnimator Anim { get; }

    List<IUnitySpriteRenderer> Rdrs { get; }

    Vector2 NaturalScale { get; }
    IUnityCollider2D VulnerableZone { get; }

    IActorState State { get; }
    Vector2 Position { get; }
    float CurrentHP { get; }
    float CurrentHpPercent { get; }
    bool IsDefeated { get; }

    IActorZPositionUpdater ZPositionUpdater { get; }
    IActorRig Rig { get; }

    int NaturalFacingSide { get; }
    int FacingSide { get; }

    IObjectPool Pool { get; }

    float FloorY { get; }
    Vector2 FloorPosition { get; }

    bool Started { get; }
    bool Paused { get; }

    void Initialize();

    void SetTfm(IUnityTransform tfm);
    void RestoreHP();

    void VerifyFacingSide(int correctFacingSide);
    void VerifyFacingSideOnReceiveAttack(int correctFacingSide);
    void ChangeFacingSide(int newFacingSide);

    bool CanReceiveAttack();

    void ReceiveAttack(IActor offender, IComboChainElement comboChain);

    void CreateReceivedAttackVFX(IActor offender, IComboChainElement comboChain);

    void BeDefeated(Vector2 impulse, float breakDamp);

    void BeStaggered(Vector2 impulse, float breakDamp);

    void ApplyImpulse(Vector2 impulse, float breakDamp);
    void ApplyingImpulse();
    void EndImpulse();

    /// <summary>
    /// One overload takes a position and returns a Vector2; the parameterless one below returns
    /// nothing.
    /// </summary>
    Vector2 ClampPositionToLevel(Vector2 pos);

    void ClampPositionToLevel();

    void SetTint(Color tint);
    void RemoveTint();

    bool CanPause();
    void Pause();
    bool CanResume();
    void Resume();

    /// <summary>
    /// Callers that omit newFacingSide pass facing side 1.
    /// </summary>
    void SetPositionAtFloor(Vector2 position,
        int newFacingSide = 1);

    bool CanChangeAnimation();
    void PlayAnimation(string anim);
    void PlayAnimation(string anim, int layer, float normalizedTime);
    void SetAnimTrigger(string trigger);
}
