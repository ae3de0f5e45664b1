// Stand-in for the Unity engine: AudioSource, AudioClip and the audio mixer. No sound is made;
// a source "plays" its clip for the clip's length in unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>Host-facing: a silent clip with a name and a length in seconds.</summary>
		public static AudioClip Placeholder(string name, float length)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = length;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		enum State { Stopped, Playing, Paused }

		[NonSerialized] State state;
		[NonSerialized] float startedAt;      // unscaled time when the clip would have been at 0
		[NonSerialized] float pausedAt;       // clip position when paused

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public int priority { get; set; } = 128;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		float Elapsed { get { return (Time.unscaledTime - startedAt) * Math.Abs(pitch); } }

		// A non-looping clip that has reached its end stops (and its time goes back to 0).
		void Refresh()
		{
			if (state == State.Playing && (clip == null || (!loop && Elapsed >= clip.length)))
				state = State.Stopped;
		}

		public bool isPlaying
		{
			get
			{
				Refresh();
				return state == State.Playing;
			}
		}

		/// <summary>The play position in seconds; 0 when stopped.</summary>
		public float time
		{
			get
			{
				Refresh();
				if (state == State.Paused)
					return pausedAt;
				if (state == State.Stopped || clip.length <= 0f)
					return 0f;
				return loop ? Elapsed % clip.length : Elapsed;
			}
			set
			{
				if (state == State.Paused)
					pausedAt = value;
				else
					startedAt = Time.unscaledTime - value / Math.Max(Math.Abs(pitch), 1e-6f);
			}
		}

		public void Play()
		{
			state = State.Playing;
			startedAt = Time.unscaledTime;
		}

		public void Pause()
		{
			if (!isPlaying)
				return;
			pausedAt = time;
			state = State.Paused;
		}

		public void UnPause()
		{
			if (state != State.Paused)
				return;
			state = State.Playing;
			time = pausedAt;
		}

		public void Stop() { state = State.Stopped; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

		/// <summary>Host-facing: a mixer with groups of these names.</summary>
		public static AudioMixer Placeholder(string name, params string[] groupNames)
		{
			AudioMixer mixer = new AudioMixer();
			mixer.name = name;
			foreach (string groupName in groupNames)
				mixer.groups.Add(new AudioMixerGroup(mixer, groupName));
			return mixer;
		}

		/// <summary>Groups whose name contains subPath (all for an empty one).</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			return groups.Where(g => string.IsNullOrEmpty(subPath) || g.name.Contains(subPath)).ToArray();
		}

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object
	{
		internal AudioMixerGroup(AudioMixer mixer, string name)
		{
			audioMixer = mixer;
			this.name = name;
		}

		public AudioMixer audioMixer { get; private set; }
	}
}
