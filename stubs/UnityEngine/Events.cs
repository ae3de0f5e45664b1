// Stand-in for the Unity engine: UnityEvent and UnityAction. Listeners "wired in the scene" are
// added with the host-facing AddPersistentListener; they are counted and named like Unity's.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Persistent listeners are copied by Instantiate (their targets remapped); runtime ones are not.
		internal List<Delegate> persistent = new List<Delegate>();
		[NonSerialized] internal List<Delegate> runtime = new List<Delegate>();

		public int GetPersistentEventCount() { return persistent.Count; }

		public string GetPersistentMethodName(int index) { return persistent[index].Method.Name; }

		/// <summary>Removes the listeners added from code, not the persistent ones.</summary>
		public void RemoveAllListeners() { runtime.Clear(); }

		internal Delegate[] Calls
		{
			get
			{
				List<Delegate> calls = new List<Delegate>(persistent);
				calls.AddRange(runtime);
				return calls.ToArray();
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		/// <summary>Host-facing: a listener wired in the scene.</summary>
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

		public void AddListener(UnityAction call) { runtime.Add(call); }

		public void RemoveListener(UnityAction call) { runtime.Remove(call); }

		public void Invoke()
		{
			foreach (Delegate call in Calls)
				((UnityAction)call)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		/// <summary>Host-facing: a listener wired in the scene.</summary>
		public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }

		public void AddListener(UnityAction<T0> call) { runtime.Add(call); }

		public void RemoveListener(UnityAction<T0> call) { runtime.Remove(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in Calls)
				((UnityAction<T0>)call)(arg0);
		}
	}
}
