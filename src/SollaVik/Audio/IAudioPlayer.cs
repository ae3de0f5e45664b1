using UnityEngine;
using System.Collections.Generic;
using UnityEngineWrapper;

namespace SollaVik.Audio
{
    /// <summary>
    /// Central playback contract. The string overloads take an SFX name, and the ISFX overloads
    /// take the SFX itself.
    /// </summary>
    public interface IAudioPlayer
    {
        ISFX GetSFXByName(string name);

        /// <summary> Play a SFX by name, return an audioSource for this sfx </summary>
        IUnityAudioSource Play(string sfxName, bool isLoop = false);

        /// <summary> Play a SFX, return an audioSource for this sfx </summary>
        IUnityAudioSource Play(ISFX sfx, bool isLoop = false);

        /// <summary> Play a SFX on this given audioSource </summary>
        IUnityAudioSource Play(ISFX sfx, IUnityAudioSource source, bool isLoop);

        /// <summary> Pause SFX by name </summary>
        void Pause(string sfxName);

        /// <summary> Pause SFX </summary>
        void Pause(ISFX sfx);
        /// <summary>
        /// This overload limits pausing to the passed sources.
        /// </summary>
        void Pause(ISFX sfx, IEnumerable<IUnityAudioSource> audioSources);

        /// <summary> Resume SFX </summary>
        void Resume(string sfxName);
        /// <summary> Resume SFX </summary>
        void Resume(ISFX sfx);
        void Resume(ISFX sfx, IEnumerable<IUnityAudioSource> audioSources);

        /// <summary> Stop SFX by name </summary>
        void Stop(string sfxName);
        /// <summary> Stop SFX </summary>
        void Stop(ISFX sfx);
        void Stop(ISFX sfx, IEnumerable<IUnityAudioSource> sources);
        void StopAndDestroy(IUnityAudioSource auSo);

        /// <summary> Return if this SFX is PLAYING </summary>
        bool IsThisSFXPlaying(string sfxName);
        /// <summary> Return if this SFX is PLAYING </summary>
        bool IsThisSFXPlaying(ISFX sfx);
        /// <summary> Is this gameObject playing a sfx? </summary>
        bool IsThisSFXPlaying(IUnityGameObject go, ISFX sfx);

        /// <summary> Return this sfx audioSource if is playing </summary>
        IUnityAudioSource IsPlayingAudioSource(string sfxName);
        IUnityAudioSource IsPlayingAudioSource(ISFX sfx);
        /// <summary>
        /// Checks only the passed sources for one that is playing this SFX.
        /// </summary>
        IUnityAudioSource IsPlayingAudioSource(IEnumerable<IUnityAudioSource> audioSources, ISFX sfx);
        /// <summary>
        /// Plays for this GameObject, as IsThisSFXPlaying(go, sfx) checks. isLoop defaults to
        /// false here too.
        /// </summary>
        IUnityAudioSource Play(ISFX sfx, IUnityGameObject go, bool isLoop = false, bool soloSonidoAlgunaVez = false);
    }
}
