// Stand-in for the Unity engine: Animator with states, trigger transitions and clip events. The
// scene code gives each controller its states (name -> clip) and transitions through the
// host-facing AddState/AddTransition/AddExitTransition; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Motion : Object { }

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public sealed class AnimationClip : Motion
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length { get; private set; }
		internal bool isLooping { get; private set; }

		/// <summary>Host-facing: a clip with no curves, only a length, looping or not, and events.</summary>
		public static AnimationClip Placeholder(string name, float length, bool loop = false)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = length;
			clip.isLooping = loop;
			return clip;
		}

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	/// <summary>States and transitions, shared by every Animator it is given to.</summary>
	public class RuntimeAnimatorController : Object
	{
		internal sealed class State
		{
			public string name;
			public AnimationClip clip;
			public int layer;
		}

		internal sealed class Transition
		{
			public string trigger;   // null for an exit transition
			public string from;      // null = from any state
			public string to;
		}

		internal readonly List<State> states = new List<State>();
		internal readonly List<Transition> transitions = new List<Transition>();

		/// <summary>Host-facing. The first state added to a layer is its default state.</summary>
		public void AddState(string name, AnimationClip clip, int layer = 0)
		{
			states.Add(new State { name = name, clip = clip, layer = layer });
		}

		/// <summary>Host-facing: SetTrigger(trigger) moves fromState (null = any state) to toState.</summary>
		public void AddTransition(string trigger, string toState, string fromState = null)
		{
			transitions.Add(new Transition { trigger = trigger, from = fromState, to = toState });
		}

		/// <summary>Host-facing: when fromState's non-looping clip has played to its end, go to toState.</summary>
		public void AddExitTransition(string fromState, string toState)
		{
			transitions.Add(new Transition { from = fromState, to = toState });
		}

		internal int LayerCount { get { return states.Count == 0 ? 0 : states.Max(s => s.layer) + 1; } }

		internal State Find(string name, int layer)
		{
			return states.FirstOrDefault(s => s.layer == layer && s.name == name);
		}
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		UnscaledTime = 2
	}

	public sealed class Animator : Behaviour
	{
		sealed class Layer
		{
			public RuntimeAnimatorController.State state;
			public float time;          // seconds since the state was entered (not wrapped)
			public float eventCursor;   // events up to this time have fired
			public int entries;         // counts state changes, so a change during an event is noticed
		}

		RuntimeAnimatorController m_Controller;
		[NonSerialized] Layer[] layers = new Layer[0];
		[NonSerialized] HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] bool bound;

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				Rebind();
			}
		}

		/// <summary>Host-facing: the name of the current state of a layer, or null.</summary>
		public string CurrentState(int layer = 0)
		{
			return layer < layers.Length ? layers[layer].state?.name : null;
		}

		// Entering the default states happens on enable, or earlier if the game plays a state first.
		internal override void EngineEnable()
		{
			if (!bound)
				Rebind();
		}

		// Only a deactivated object starts again from the default states; an animator switched off
		// and on resumes where it was.
		internal override void EngineDisable()
		{
			if (!gameObject.activeInHierarchy)
				bound = false;
		}

		void Rebind()
		{
			bound = true;
			triggers.Clear();
			int count = m_Controller == null ? 0 : m_Controller.LayerCount;
			layers = new Layer[count];
			for (int i = 0; i < count; i++)
			{
				layers[i] = new Layer();
				Enter(i, m_Controller.states.FirstOrDefault(s => s.layer == i), 0f);
			}
		}

		void Enter(int layer, RuntimeAnimatorController.State state, float time)
		{
			Layer l = layers[layer];
			l.state = state;
			l.time = time;
			l.eventCursor = time - 1e-6f;   // so events at the entry time fire at the next update
			l.entries++;
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

		/// <summary>normalizedTime NegativeInfinity: from the start, unless already in that state.</summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (m_Controller == null)
				return;
			if (!bound)
				Rebind();
			for (int i = 0; i < layers.Length; i++)
			{
				if (layer >= 0 && i != layer)
					continue;
				RuntimeAnimatorController.State state = m_Controller.Find(stateName, i);
				if (state == null)
					continue;
				if (float.IsNegativeInfinity(normalizedTime))
				{
					if (layers[i].state != state)
						Enter(i, state, 0f);
				}
				else
					Enter(i, state, normalizedTime * (state.clip != null ? state.clip.length : 0f));
				return;
			}
			Debug.LogWarning("Animator.Play: state '" + stateName + "' not found on " + name);
		}

		public void SetTrigger(string name)
		{
			if (!bound)
				Rebind();
			triggers.Add(name);
		}

		public void ResetTrigger(string name) { triggers.Remove(name); }

		/// <summary>Called by the player loop for enabled animators of active objects.</summary>
		internal void Tick()
		{
			float dt = (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
			for (int i = 0; i < layers.Length && isActiveAndEnabled; i++)
				TickLayer(i, dt);
		}

		void TickLayer(int index, float dt)
		{
			Layer l = layers[index];
			RuntimeAnimatorController.Transition byTrigger = m_Controller.transitions.FirstOrDefault(t =>
				t.trigger != null && triggers.Contains(t.trigger) && (t.from == null || t.from == l.state?.name) && m_Controller.Find(t.to, index) != null);
			if (byTrigger != null)
			{
				triggers.Remove(byTrigger.trigger);
				Enter(index, m_Controller.Find(byTrigger.to, index), 0f);
			}
			if (l.state == null)
				return;
			if (!FireEvents(l, l.time + dt))
				return;
			AnimationClip clip = l.state.clip;
			if (clip != null && !clip.isLooping && l.time >= clip.length)
			{
				RuntimeAnimatorController.Transition exit = m_Controller.transitions.FirstOrDefault(t => t.trigger == null && t.from == l.state.name);
				if (exit != null && m_Controller.Find(exit.to, index) != null)
				{
					Enter(index, m_Controller.Find(exit.to, index), 0f);
					FireEvents(l, 0f);
				}
			}
		}

		// Moves the layer's time on, sending the events crossed; false when an event changed the state.
		bool FireEvents(Layer l, float newTime)
		{
			AnimationClip clip = l.state.clip;
			int entries = l.entries;
			float from = l.eventCursor;
			l.time = newTime;
			l.eventCursor = newTime;
			if (clip == null || clip.events.Count == 0)
				return true;
			bool looping = clip.isLooping && clip.length > 0f;
			float end = looping ? newTime : Math.Min(newTime, clip.length);
			int firstLoop = looping ? (int)Math.Floor(Math.Max(from, 0f) / clip.length) : 0;
			int lastLoop = looping ? (int)Math.Floor(end / clip.length) : 0;
			for (int loop = firstLoop; loop <= lastLoop; loop++)
			{
				foreach (AnimationEvent evt in clip.events.ToArray())
				{
					float at = evt.time + loop * clip.length;
					if (at <= from || at > end)
						continue;
					Messages.SendAnimationEvent(gameObject, evt);
					if (l.entries != entries || !isActiveAndEnabled)
						return false;
				}
			}
			return true;
		}
	}
}
