/*
 * Wraps an AudioSource and forwards its playback state and controls straight to it. No member
 * checks for null, so a wrapper around a null or destroyed source throws on first use.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityAudioSource : IUnityObject<AudioSource>
    {
        bool isPlaying { get; }
        /// <summary>
        /// This is the playback position of the current clip in seconds, read from
        /// AudioSource.time.
        /// </summary>
        float time { get; }
        void Play();
        /// <summary>
        /// Pause keeps the playback position, so UnPause resumes from there. Stop, by contrast,
        /// ends playback, and a later Play starts from the beginning.
        /// </summary>
        void Pause();
        void UnPause();
        void Stop();
    }

    public class UnityAudioSource : IUnityAudioSource
    {
        private readonly AudioSource audioSource;

        public UnityAudioSource(AudioSource audioSource)
        {
            this.audioSource = audioSource;
        }

        public AudioSource Value()
        {
            return audioSource;
        }

        public bool isPlaying
        {
            get { return audioSource.isPlaying; }
        }

        public float time
        {
            get { return audioSource.time; }
        }

        public void Play()
        {
            audioSource.Play();
        }

        public void Pause()
        {
            audioSource.Pause();
        }

        public void UnPause()
        {
            audioSource.UnPause();
        }

        public void Stop()
        {
            audioSource.Stop();
        }
    }
}
