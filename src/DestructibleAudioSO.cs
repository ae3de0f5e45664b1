/*
 * Asset supplying a destructible's sounds: a random pick of hit clips and a single explosion clip,
 * read through the interface properties.
 */
using SollaVik.Audio;
using UnityEngine;

public class DestructibleAudioSO : ScriptableObject, IDestructibleAudioSO
{
    public Sakura.RandomAudioClipSO SerializedOnHitClips;
    public Sakura.AudioClipSO serializedExplosionClip;

    public Sakura.IRandomAudioClipSO OnHitClips => SerializedOnHitClips;

    public ISFX ExplosionClip => serializedExplosionClip;
}
