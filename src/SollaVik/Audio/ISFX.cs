/*
 * Settings for one sound effect; clip, volume, pitch values and priority are read-only, but
 * mixerGroup and loop are settable.
 */
using UnityEngineWrapper;

namespace SollaVik.Audio
{
    public interface ISFX
    {
        string name { get; }
        IUnityAudioClip clip { get; }
        float volume { get; }
        float pitchVariation { get; }
        float pitchAdjust { get; }
        int priority { get; }
        IUnityAudioMixerGroup mixerGroup { get; set; }
        bool loop { get; set; }
    }
}
