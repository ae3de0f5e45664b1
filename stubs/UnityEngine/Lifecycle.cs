// Stand-in for the Unity engine: the player loop. It keeps every live object, runs Awake,
// OnEnable, OnDisable and OnDestroy, destroys at the end of the frame and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps live objects and components in creation order and drives their lifecycle. Register
	/// syncs a new behaviour at once, or inside BeginDefer/EndDefer holds it until the outermost
	/// EndDefer. Sync fires Awake, OnEnable and OnDisable as active and enabled state changes.
	/// Delayed destroys wait for ProcessDestroys after LateUpdate. Frame advances Time, then runs
	/// fixed steps, Update, animators and LateUpdate. Unity caps fixed-step catch-up with
	/// Time.maximumDeltaTime, but this loop has no cap, so a large dt runs every fixed step it
	/// covers.
	/// </summary>
	internal static class World
	{
		internal static readonly List<GameObject> GameObjects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<List<Behaviour>> deferred = new List<List<Behaviour>>();
		static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
		static float fixedTime;

		internal static void Clear()
		{
			GameObjects.Clear();
			components.Clear();
			deferred.Clear();
			destroys.Clear();
			fixedTime = 0f;
		}

		internal static void Register(GameObject go) { GameObjects.Add(go); }

		internal static void MakeAsset(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
			{
				g.isAsset = true;
				GameObjects.Remove(g);
				components.RemoveAll(c => c.gameObject == g);
			}
		}

		internal static void Register(Component component)
		{
			components.Add(component);
			if (component is Behaviour b)
			{
				if (deferred.Count > 0)
				{
					b.pendingAwake = true;
					deferred[deferred.Count - 1].Add(b);
				}
				else
					Sync(b);
			}
		}

		/// <summary>Components of that type (or interface) on active objects, in creation order.</summary>
		internal static IEnumerable<Component> FindComponents(Type type)
		{
			return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
		}

		// ---- awake / enable / disable ----

		/// <summary>While building a scene or cloning, new behaviours wait for EndDefer to awake.</summary>
		internal static void BeginDefer() { deferred.Add(new List<Behaviour>()); }

		internal static void EndDefer()
		{
			List<Behaviour> list = deferred[deferred.Count - 1];
			deferred.RemoveAt(deferred.Count - 1);
			if (deferred.Count > 0)
			{
				deferred[deferred.Count - 1].AddRange(list);
				return;
			}
			foreach (Behaviour b in list)
				b.pendingAwake = false;
			foreach (Behaviour b in list)
				Sync(b);
		}

		/// <summary>Brings a behaviour's Awake/OnEnable/OnDisable up to date with its active and enabled state.</summary>
		internal static void Sync(Behaviour b)
		{
			if (b.pendingAwake || b.destroyed || b.gameObject.isAsset)
				return;
			if (!b.gameObject.activeInHierarchy)
			{
				if (b.enableNotified)
				{
					b.enableNotified = false;
					Disable(b);
				}
				if (b is MonoBehaviour mb)
					Coroutines.StopAll(mb);
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.Send(b, "Awake");
				if (b.destroyed || !b.gameObject.activeInHierarchy)
					return;
			}
			bool shouldBeEnabled = b.enabled;
			if (shouldBeEnabled && !b.enableNotified)
			{
				b.enableNotified = true;
				b.EngineEnable();
				Messages.Send(b, "OnEnable");
			}
			else if (!shouldBeEnabled && b.enableNotified)
			{
				b.enableNotified = false;
				Disable(b);
			}
		}

		static void Disable(Behaviour b)
		{
			b.EngineDisable();
			Messages.Send(b, "OnDisable");
		}

		/// <summary>After SetActive or SetParent: every behaviour below the object, parents first.</summary>
		internal static void SyncHierarchy(GameObject go)
		{
			foreach (GameObject g in Subtree(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is Behaviour b)
						Sync(b);
				}
			}
		}

		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			void Walk(Transform t)
			{
				list.Add(t.gameObject);
				foreach (Transform child in t.children.ToArray())
					Walk(child);
			}
			Walk(go.transform);
			return list;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object target, float delay) { destroys.Add((target, Time.time + delay)); }

		static void ProcessDestroys()
		{
			foreach ((Object target, float time) due in destroys.Where(d => d.time <= Time.time).ToArray())
			{
				destroys.Remove(due);
				DestroyNow(due.target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			if (target is GameObject go)
				DestroyGameObject(go);
			else if (target is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (target is Component c)
			{
				if (c is Behaviour b)
					Teardown(b, true);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			else
				target.destroyed = true;
		}

		// OnDisable for the whole hierarchy, then OnDestroy, then everything is gone (== null).
		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> subtree = Subtree(go);
			foreach (GameObject g in subtree)
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
					Teardown(b, false);
			}
			foreach (GameObject g in subtree)
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				{
					if (b.awoken && !b.destroyed)
						Messages.Send(b, "OnDestroy");
				}
			}
			go.transform.Detach();
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					components.Remove(c);
				}
				g.destroyed = true;
				GameObjects.Remove(g);
			}
		}

		static void Teardown(Behaviour b, bool withOnDestroy)
		{
			if (b.enableNotified)
			{
				b.enableNotified = false;
				Disable(b);
			}
			if (b is MonoBehaviour mb)
			{
				Coroutines.StopAll(mb);
				Invokes.Cancel(mb, null);
			}
			if (withOnDestroy && b.awoken)
				Messages.Send(b, "OnDestroy");
		}

		internal static void DestroyAllExceptKept()
		{
			foreach (GameObject go in GameObjects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			}
		}

		internal static void DestroyAll()
		{
			foreach (GameObject go in GameObjects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			}
		}

		// ---- the frame ----

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			float frameDelta = Time.deltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f && Time.fixedDeltaTime > 0f)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunStarts();
				ForEachStarted("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Coroutines.Tick(LoopPhase.Fixed);
			}
			Time.deltaTime = frameDelta;

			RunStarts();
			ForEachStarted("Update");
			Coroutines.Tick(LoopPhase.Update);
			Invokes.Tick();
			foreach (Animator animator in components.OfType<Animator>().ToArray())
			{
				if (animator.isActiveAndEnabled && !animator.destroyed)
					animator.Tick();
			}
			ForEachStarted("LateUpdate");
			Coroutines.Tick(LoopPhase.EndOfFrame);
			ProcessDestroys();
			SceneLoads.ProcessPending();
		}

		// Start, once, for enabled behaviours of active objects that have not started yet.
		static void RunStarts()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Messages.Send(b, "Start");
				}
			}
		}

		static void ForEachStarted(string message)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.started && b.isActiveAndEnabled && !b.destroyed)
					Messages.Send(b, message);
			}
		}
	}
}
