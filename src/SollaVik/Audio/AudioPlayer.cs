using System.Collections.Generic;
using Sakura;
using UnityEngine;
using UnityEngineWrapper;

namespace SollaVik.Audio
{
    /// <summary>
    /// Plays SFX on a pool of AudioSources added to its own GameObject. A source is reused once it
    /// is neither playing nor paused (a paused source keeps its time above 0). Registers itself in
    /// the service locator on Awake, so it must wake before the scripts that read it in Start.
    /// </summary>
    public class AudioPlayer : Singleton<AudioPlayer>, IAudioPlayer
    {
        [Tooltip("The SFX that can be played by their name.")]
        public List<SFX> namedSFX = new List<SFX>();

        /// <summary>
        /// What each source was last given to play, and for which GameObject (null when for none).
        /// </summary>
        private class PlayedSource
        {
            public IUnityAudioSource source;
            public ISFX sfx;
            public GameObject owner;
            public bool pooled;
        }

        private readonly List<PlayedSource> playedSources = new List<PlayedSource>();

        private void Awake()
        {
            ServiceLocator.AudioPlayer = this;
        }

        public ISFX GetSFXByName(string name)
        {
            return namedSFX.Find(sfx => sfx.name == name);
        }

        #region Play
        public IUnityAudioSource Play(string sfxName, bool isLoop = false)
        {
            return Play(GetSFXByName(sfxName), isLoop);
        }

        public IUnityAudioSource Play(ISFX sfx, bool isLoop = false)
        {
            return Play(sfx, FreeSource(), isLoop);
        }

        public IUnityAudioSource Play(ISFX sfx, IUnityAudioSource source, bool isLoop)
        {
            PlayedSource played = Find(source);
            if (played == null)
            {
                played = new PlayedSource { source = source };
                playedSources.Add(played);
            }
            played.sfx = sfx;
            played.owner = null;

            AudioSource audioSource = source.Value();
            audioSource.clip = sfx.clip.Value();
            audioSource.outputAudioMixerGroup = sfx.mixerGroup.Value();
            audioSource.loop = isLoop || sfx.loop;
            audioSource.volume = sfx.volume;
            audioSource.pitch = 1f + sfx.pitchAdjust + Random.Range(-sfx.pitchVariation, sfx.pitchVariation);
            audioSource.priority = sfx.priority;
            source.Play();
            return source;
        }

        /// <summary>
        /// With soloSonidoAlgunaVez the SFX is not started again while this GameObject is already
        /// playing it; the source playing it is returned instead.
        /// </summary>
        public IUnityAudioSource Play(ISFX sfx, IUnityGameObject go, bool isLoop = false, bool soloSonidoAlgunaVez = false)
        {
            if (soloSonidoAlgunaVez)
            {
                IUnityAudioSource playing = IsPlayingAudioSource(SourcesOf(go.gameObject), sfx);
                if (playing != null) return playing;
            }
            IUnityAudioSource audioSource = Play(sfx, FreeSource(), isLoop);
            Find(audioSource).owner = go.gameObject;
            return audioSource;
        }
        #endregion

        #region Pause, Resume and Stop
        public void Pause(string sfxName)
        {
            Pause(GetSFXByName(sfxName));
        }

        public void Pause(ISFX sfx)
        {
            Pause(sfx, AllSources());
        }

        public void Pause(ISFX sfx, IEnumerable<IUnityAudioSource> audioSources)
        {
            foreach (IUnityAudioSource source in audioSources)
            {
                if (Plays(source, sfx) && source.isPlaying) source.Pause();
            }
        }

        public void Resume(string sfxName)
        {
            Resume(GetSFXByName(sfxName));
        }

        public void Resume(ISFX sfx)
        {
            Resume(sfx, AllSources());
        }

        public void Resume(ISFX sfx, IEnumerable<IUnityAudioSource> audioSources)
        {
            foreach (IUnityAudioSource source in audioSources)
            {
                if (Plays(source, sfx) && !source.isPlaying && source.time > 0f) source.UnPause();
            }
        }

        public void Stop(string sfxName)
        {
            Stop(GetSFXByName(sfxName));
        }

        public void Stop(ISFX sfx)
        {
            Stop(sfx, AllSources());
        }

        public void Stop(ISFX sfx, IEnumerable<IUnityAudioSource> sources)
        {
            foreach (IUnityAudioSource source in sources)
            {
                if (Plays(source, sfx)) source.Stop();
            }
        }

        public void StopAndDestroy(IUnityAudioSource auSo)
        {
            auSo.Stop();
            playedSources.Remove(Find(auSo));
            Destroy(auSo.Value());
        }
        #endregion

        #region Queries
        public bool IsThisSFXPlaying(string sfxName)
        {
            return IsThisSFXPlaying(GetSFXByName(sfxName));
        }

        public bool IsThisSFXPlaying(ISFX sfx)
        {
            return IsPlayingAudioSource(sfx) != null;
        }

        public bool IsThisSFXPlaying(IUnityGameObject go, ISFX sfx)
        {
            return IsPlayingAudioSource(SourcesOf(go.gameObject), sfx) != null;
        }

        public IUnityAudioSource IsPlayingAudioSource(string sfxName)
        {
            return IsPlayingAudioSource(GetSFXByName(sfxName));
        }

        public IUnityAudioSource IsPlayingAudioSource(ISFX sfx)
        {
            return IsPlayingAudioSource(AllSources(), sfx);
        }

        public IUnityAudioSource IsPlayingAudioSource(IEnumerable<IUnityAudioSource> audioSources, ISFX sfx)
        {
            foreach (IUnityAudioSource source in audioSources)
            {
                if (Plays(source, sfx) && source.isPlaying) return source;
            }
            return null;
        }
        #endregion

        #region Sources
        /// <summary>
        /// A pooled source that has ended or was stopped, or a new one. Sources of destroyed
        /// objects are forgotten here.
        /// </summary>
        private IUnityAudioSource FreeSource()
        {
            playedSources.RemoveAll(played => played.source.Value() == null);
            PlayedSource free = playedSources.Find(played => played.pooled && !played.source.isPlaying && played.source.time == 0f);
            if (free != null) return free.source;

            free = new PlayedSource { source = new UnityAudioSource(gameObject.AddComponent<AudioSource>()), pooled = true };
            playedSources.Add(free);
            return free.source;
        }

        private PlayedSource Find(IUnityAudioSource source)
        {
            return playedSources.Find(played => played.source.Value() == source.Value());
        }

        /// <summary>
        /// Whether this source, still alive, was last given this SFX.
        /// </summary>
        private bool Plays(IUnityAudioSource source, ISFX sfx)
        {
            PlayedSource played = Find(source);
            return played != null && played.sfx == sfx && source.Value() != null;
        }

        private List<IUnityAudioSource> AllSources()
        {
            return playedSources.ConvertAll(played => played.source);
        }

        private List<IUnityAudioSource> SourcesOf(GameObject owner)
        {
            return playedSources.FindAll(played => played.owner == owner).ConvertAll(played => played.source);
        }
        #endregion
    }
}
