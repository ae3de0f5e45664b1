/*
 * Wraps an AudioClip behind IUnityAudioClip. It adds nothing beyond Value(), which returns the
 * clip given to the constructor unchanged, null included.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityAudioClip : IUnityObject<AudioClip>
    {
    }

    public class UnityAudioClip : IUnityAudioClip
    {
        private readonly AudioClip clip;

        public UnityAudioClip(AudioClip clip)
        {
            this.clip = clip;
        }

        public AudioClip Value()
        {
            return clip;
        }
    }
}
