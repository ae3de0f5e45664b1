/*
 * Holds the tuning for one attack step of a combo: the forward push and its damping, the damage,
 * the animation, the hitbox object and two sound effects. The serialized fields are set in the
 * inspector and read through the IComboChainElement properties, and the step's duration is taken
 * from the animation clip rather than stored.
 */
using System;
using SollaVik.Audio;
using Sakura;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class ComboChainElement : CustomBaseClass, IComboChainElement
{
	[Tooltip("Amount of force a given combo action should have behind it.\n\n" +
           "This value is intended to be used to move the actor by the amount it describes.\n\n" +
           "The easiest way to visualize it is that every attack should move the actor a little bit forward.")]
	public float force;

	[Tooltip("The damp which causes the Actor to break when the combo chain force is applied to its movement")]
	public float forceDamp;

	[Tooltip("Amount of damage the cureent ComboChainElement should do.")]
	public float damageAmount;

	public AnimationClip animationClip;

	public GameObject attackTrigger;

	/// <summary>
	/// Data serialized under the old field name "audio" still loads into this field.
	/// </summary>
	[FormerlySerializedAs("audio")]
	public Sakura.AudioClipSO voiceAudio;

	public Sakura.AudioClipSO swingAudio;

	/// <summary>
	/// The step lasts exactly as long as its clip, so animationClip must be assigned;
	/// TapOnRightScreen uses this value to lock and time each combo step.
	/// </summary>
	public float ActionTime => AnimationClip.length;

	public float Force => force;

	public float ForceDamp => forceDamp;

	public float DamageAmount => damageAmount;

	public AnimationClip AnimationClip => animationClip;

	public GameObject AttackTrigger => attackTrigger;

	public ISFX VoiceAudioASFX => voiceAudio;

	public ISFX SwingAudioASFX => swingAudio;
}
