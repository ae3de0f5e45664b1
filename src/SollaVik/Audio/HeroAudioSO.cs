/*
 * Holds one hero's sound assets, assigned in the editor. Each getter hands out its field through
 * the IHeroAudioSO interface, so callers see ISFX and never the concrete asset type.
 */
using UnityEngine;

namespace SollaVik.Audio
{
    /// <summary>
    /// Audio asset for a hero: one clip per event and random clips for hits.
    /// </summary>
    public class HeroAudioSO : ScriptableObject, IHeroAudioSO
    {
        public Sakura.AudioClipSO serializedDieClip;
        public Sakura.AudioClipSO serializedDodgeClip;
        public Sakura.AudioClipSO serializedUltraClip;
        public Sakura.AudioClipSO serializedRandomDamageAudio;
        public Sakura.AudioClipSO serializedOnUltraButtonClick;
        public Sakura.AudioClipSO serializedHealClip;
        public Sakura.RandomAudioClipSO SerializedOnHitClips;

        public ISFX DieClip => serializedDieClip;
        public ISFX DodgeClip => serializedDodgeClip;
        public ISFX UltraClip => serializedUltraClip;
        public ISFX RandomDamageAudio => serializedRandomDamageAudio;
        public ISFX OnUltraButtonClick => serializedOnUltraButtonClick;
        public ISFX HealClip => serializedHealClip;
        /// <summary>
        /// This getter is typed as IRandomAudioClipSO rather than ISFX, unlike every other getter
        /// in this asset, so hit sounds come from a set of clips.
        /// </summary>
        public Sakura.IRandomAudioClipSO OnHitClips => SerializedOnHitClips;
    }
}
