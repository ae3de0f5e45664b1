using UnityEngine;

namespace SollaVik.Audio
{
    /// <summary>
    /// Audio asset for an enemy: one clip per event and random clips for hits.
    /// </summary>
    public class EnemyAudioSO : ScriptableObject, IEnemyAudioSO
    {
        public Sakura.AudioClipSO serializedAparecerClip;
        public Sakura.AudioClipSO serializedAtaqueClip;
        public Sakura.AudioClipSO serializedDanoClip;
        public Sakura.AudioClipSO serializedDieClip;
        public Sakura.RandomAudioClipSO SerializedOnHitClips;

        public ISFX AparecerClip => serializedAparecerClip;
        public ISFX AtaqueClip => serializedAtaqueClip;
        public ISFX DanoClip => serializedDanoClip;
        public ISFX DieClip => serializedDieClip;
        public Sakura.IRandomAudioClipSO OnHitClips => SerializedOnHitClips;
    }
}
