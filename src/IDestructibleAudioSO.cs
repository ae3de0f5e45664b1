using SollaVik.Audio;
using Sakura;
using UnityEngine;

/// <summary>
/// Representa un ScriptableObject que guarda clips/sonidos que contiene todos los audios de un destructible
/// </summary>
public interface IDestructibleAudioSO
{
    /// <summary>
    /// Audio for one destructible: an explosion clip and a random set of hit clips.
    /// </summary>
    ISFX ExplosionClip { get; }

    IRandomAudioClipSO OnHitClips { get; }
}
