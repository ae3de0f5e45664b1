/*
 * Plays sounds for a destructible object. The constructor subscribes to its attack and destroy
 * events. Each hit then plays a random clip from the on-hit set, and destruction plays the
 * explosion clip, both at the destructible's game object.
 */
using SollaVik.Audio;
using UnityEngine;

public class DestructibleAudios : IDestructibleAudios
{
    public readonly IDestructible Destructible;
    public readonly IAudioPlayer AudioPlayer;
    public readonly IDestructibleAudioSO AudioSettings;

    public DestructibleAudios(IDestructible destructible, IDestructibleAudioSO audioSettings, IAudioPlayer audioPlayer)
    {
        this.Destructible = destructible;
        this.AudioPlayer = audioPlayer;
        this.AudioSettings = audioSettings;

        // The fields are assigned before subscribing, so handlers always find the player and
        // settings set.
        this.Destructible.OnReceiveAttack += OnReceiveAttack;
        this.Destructible.OnDestroy += OnDestroy;
    }

    public void OnReceiveAttack()
    {
        AudioPlayer.Play(AudioSettings.OnHitClips.GetRandomSFX(),
                                        Destructible.GetGameObject());
    }

    public void OnDestroy()
    {
        AudioPlayer.Play(AudioSettings.ExplosionClip,
                                        Destructible.GetGameObject());
    }
}
