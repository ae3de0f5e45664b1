using UnityEngine;
using UnityEngine.Audio;
using UnityEngineWrapper;

namespace SollaVik.Audio
{
    /// <summary>
    /// Sound asset: the clip and how the audio player plays it. The name is the asset's name.
    /// Pitch is 1 + pitchAdjust, moved at random by up to pitchVariation either way.
    /// </summary>
    public class SFX : ScriptableObject, ISFX
    {
        public AudioClip serializedClip;
        public AudioMixerGroup serializedMixerGroup;
        [Range(0f, 1f)]
        public float serializedVolume = 1f;
        public float serializedPitchVariation;
        public float serializedPitchAdjust;
        [Range(0, 256)]
        public int serializedPriority = 128;
        public bool serializedLoop;

        public IUnityAudioClip clip => new UnityAudioClip(serializedClip);
        public float volume => serializedVolume;
        public float pitchVariation => serializedPitchVariation;
        public float pitchAdjust => serializedPitchAdjust;
        public int priority => serializedPriority;

        public IUnityAudioMixerGroup mixerGroup
        {
            get { return new UnityAudioMixerGroup(serializedMixerGroup); }
            set { serializedMixerGroup = value.Value(); }
        }

        public bool loop
        {
            get { return serializedLoop; }
            set { serializedLoop = value; }
        }
    }
}
