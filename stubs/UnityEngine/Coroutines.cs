// Stand-in for the Unity engine: coroutines (yield null, WaitForSeconds, WaitForFixedUpdate,
// WaitForEndOfFrame, nested enumerators, Coroutine, AsyncOperation) and Invoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldedFrame;
		internal bool done;
	}

	internal enum LoopPhase { Fixed, Update, EndOfFrame }

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static void Clear() { running.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.owner == owner && c.routine == routine)
					Finish(c);
			}
		}

		internal static void Stop(Coroutine c)
		{
			if (c != null)
				Finish(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (ReferenceEquals(c.owner, owner))
					Finish(c);
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}

		// Runs the coroutine until its next yield (or its end).
		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done)
					return;
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						Finish(c);
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.waitingFor = top.Current;
				c.yieldedFrame = Time.frameCount;
				if (c.waitingFor is WaitForSeconds wait)
					c.resumeAt = Time.time + wait.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, LoopPhase phase)
		{
			switch (c.waitingFor)
			{
				case WaitForFixedUpdate _:
					return phase == LoopPhase.Fixed;
				case WaitForEndOfFrame _:
					return phase == LoopPhase.EndOfFrame;
			}
			if (phase != LoopPhase.Update || c.yieldedFrame == Time.frameCount)
				return false;
			switch (c.waitingFor)
			{
				case WaitForSeconds _:
					return Time.time >= c.resumeAt;
				case Coroutine other:
					return other.done;
				case AsyncOperation op:
					return op.isDone;
				default:
					return true;
			}
		}

		internal static void Tick(LoopPhase phase)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed)
					Finish(c);
				else if (Ready(c, phase))
					Advance(c);
			}
		}
	}

	internal static class Invokes
	{
		sealed class Call
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeatRate;   // < 0: once
		}

		static readonly List<Call> calls = new List<Call>();

		internal static void Clear() { calls.Clear(); }

		internal static void Add(MonoBehaviour target, string method, float delay, float repeatRate)
		{
			calls.Add(new Call { target = target, method = method, time = Time.time + delay, repeatRate = repeatRate });
		}

		internal static void Cancel(MonoBehaviour target, string method)
		{
			calls.RemoveAll(c => ReferenceEquals(c.target, target) && (method == null || c.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return calls.Any(c => ReferenceEquals(c.target, target) && c.method == method);
		}

		/// <summary>Calls what is due in scaled time, earliest first; a repeating call is then due again.</summary>
		internal static void Tick()
		{
			foreach (Call call in calls.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToArray())
			{
				if (!calls.Contains(call))
					continue;
				if (call.target.destroyed)
				{
					calls.Remove(call);
					continue;
				}
				if (call.repeatRate < 0f)
					calls.Remove(call);
				else
					call.time += Math.Max(call.repeatRate, Time.fixedDeltaTime);
				if (!Messages.Send(call.target, call.method))
					Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
			}
		}
	}
}
