/*
 * Plays on a given AudioSource or returns an ISFX through GetRandomSFX, and also exposes Unity
 * object members such as name and hideFlags.
 */
using UnityEngine;

namespace Sakura
{
    public interface IRandomAudioClipSO
    {
        string name { get; set; }
        HideFlags hideFlags { get; set; }
        void Play(AudioSource source);
        SollaVik.Audio.ISFX GetRandomSFX();
        string ToString();
        int GetInstanceID();
        int GetHashCode();
        bool Equals(object other);
    }
}
