/*
 * Wraps an AudioMixerGroup behind IUnityAudioMixerGroup. Value() returns the constructor's group,
 * which may be null. SFX's mixerGroup getter builds a new wrapper on each read.
 */
using UnityEngine.Audio;

namespace UnityEngineWrapper
{
    public interface IUnityAudioMixerGroup : IUnityObject<AudioMixerGroup>
    {
    }

    public class UnityAudioMixerGroup : IUnityAudioMixerGroup
    {
        private readonly AudioMixerGroup mixerGroup;

        public UnityAudioMixerGroup(AudioMixerGroup mixerGroup)
        {
            this.mixerGroup = mixerGroup;
        }

        public AudioMixerGroup Value()
        {
            return mixerGroup;
        }
    }
}
