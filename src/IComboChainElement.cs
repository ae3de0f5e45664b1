/*
 * Declares one combo step: action time, animation clip, attack trigger object, damage, force,
 * force damping, and voice and swing sound effects.
 */
using SollaVik.Audio;
using UnityEngine;

/*
 * Abstraccion de ComboChainElement
 * */
public interface IComboChainElement
{
    float ActionTime { get; }
    AnimationClip AnimationClip { get; }
    GameObject AttackTrigger { get; }
    float DamageAmount { get; }
    float Force { get; }
    float ForceDamp { get; }
    ISFX VoiceAudioASFX { get; }
    ISFX SwingAudioASFX { get; }
}
