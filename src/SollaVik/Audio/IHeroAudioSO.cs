/*
 * Read-only hero sound set made of six ISFX properties and one IRandomAudioClipSO group,
 * OnHitClips.
 */
using UnityEngine;

namespace SollaVik.Audio
{
    public interface IHeroAudioSO
    {
        ISFX DieClip { get; }
        ISFX DodgeClip { get; }
        ISFX UltraClip { get; }
        ISFX RandomDamageAudio { get; }
        ISFX OnUltraButtonClick { get; }
        ISFX HealClip { get; }
        Sakura.IRandomAudioClipSO OnHitClips { get; }
    }
}
