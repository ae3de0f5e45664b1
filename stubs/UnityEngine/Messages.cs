// Stand-in for the Unity engine: calling the messages scripts declare (Awake, Update,
// OnTriggerEnter2D, animation events, Invoke targets ...) by name through reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Finds and calls message methods by name: private, public or inherited; the most-derived wins.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		// A method of that name with no parameter, or (withArgument) one parameter.
		static MethodInfo Find(Type type, string name, bool withArgument)
		{
			if (cache.TryGetValue((type, name, withArgument), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= (withArgument ? 1 : 0))
					.OrderByDescending(m => m.GetParameters().Length)
					.FirstOrDefault();
			}
			cache[(type, name, withArgument)] = found;
			return found;
		}

		/// <summary>Calls the message if the object has it; false when it has none. Exceptions are logged, as Unity does.</summary>
		internal static bool Send(Object target, string name)
		{
			MethodInfo method = Find(target.GetType(), name, false);
			if (method == null)
				return false;
			Invoke(target, method, null);
			return true;
		}

		/// <summary>A message taking one argument (a parameterless method of that name is called too).</summary>
		internal static void Send(Object target, string name, object argument)
		{
			MethodInfo method = Find(target.GetType(), name, true);
			if (method != null)
				Invoke(target, method, method.GetParameters().Length == 0 ? null : new[] { argument });
		}

		/// <summary>An animation event to every MonoBehaviour of the GameObject (missing receivers ignored).</summary>
		internal static void SendAnimationEvent(GameObject go, AnimationEvent evt)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.destroyed)
					continue;
				MethodInfo method = Find(b.GetType(), evt.functionName, true);
				if (method == null)
					continue;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 0)
				{
					Invoke(b, method, null);
					continue;
				}
				Type type = parameters[0].ParameterType;
				object argument;
				if (type == typeof(string))
					argument = evt.stringParameter;
				else if (type == typeof(float))
					argument = evt.floatParameter;
				else if (type == typeof(int))
					argument = evt.intParameter;
				else if (type == typeof(AnimationEvent))
					argument = evt;
				else if (typeof(Object).IsAssignableFrom(type) && (evt.objectReferenceParameter == null || type.IsInstanceOfType(evt.objectReferenceParameter)))
					argument = evt.objectReferenceParameter;
				else
				{
					Debug.LogError("AnimationEvent '" + evt.functionName + "' has a parameter of an unsupported type.");
					continue;
				}
				Invoke(b, method, new[] { argument });
			}
		}

		static void Invoke(Object target, MethodInfo method, object[] arguments)
		{
			try
			{
				method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}
