using System.Collections.Generic;
using SollaVik.Audio;
using UnityEngine;
using UnityEngineWrapper;

namespace Sakura {
	/// <summary>
	/// A set of sounds of which one is picked at random on each use.
	/// </summary>
	public class RandomAudioClipSO : ScriptableObject, IRandomAudioClipSO {
		public List<AudioClipSO> clips = new List<AudioClipSO>();

		public ISFX GetRandomSFX() {
			return clips[Random.Range(0, clips.Count)];
		}

		/// <summary>
		/// Plays a random one of the sounds on the given source, through the audio player.
		/// </summary>
		public void Play(AudioSource source) {
			ServiceLocator.AudioPlayer.Play(GetRandomSFX(), new UnityAudioSource(source), false);
		}
	}

}
