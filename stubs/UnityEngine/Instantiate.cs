// Stand-in for the Unity engine: Instantiate. A clone gets its components' state copied the way
// Unity's serialization does, with references into the original hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent)
		{
			// Only a GameObject or a Component can be cloned here. Any other Object, such as a
			// ScriptableObject, throws as if it were null, though Unity clones any Object.
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			World.BeginDefer();
			try
			{
				GameObject clone = CreateCopy(source, parent, map);
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
				}
			}
			finally
			{
				World.EndDefer();
			}
			return map[original];
		}

		// The objects, components and transforms, without field values yet.
		static GameObject CreateCopy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			Type transformType = source.transform is RectTransform ? typeof(RectTransform) : typeof(Transform);
			GameObject copy = new GameObject(source.name, transformType);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform from && copy.transform is RectTransform to)
			{
				to.sizeDelta = from.sizeDelta;
				// Beyond local position, rotation and scale, only size and pivot are copied, while
				// Unity copies every RectTransform property, anchors included.
				to.pivot = from.pivot;
			}
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && !c.destroyed)
					map[c] = copy.AddComponentExact(c.GetType());
			}
			foreach (Transform child in source.transform.children)
				CreateCopy(child.gameObject, copy.transform, map);
			return copy;
		}

		// Engine types copy every field not marked [NonSerialized]; game types follow Unity's rules.
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute)) || field.IsInitOnly && !engine)
						continue;
					// Backing fields of auto-properties are skipped even under [field:
					// SerializeField], which Unity does serialize.
					if (!engine && (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(CompilerGeneratedAttribute)) || !Serializable(field.FieldType)))
						continue;
					field.SetValue(to, CopyValue(field.GetValue(from), map, depth, engine));
				}
			}
		}

		// Unity serializes primitives, enums, strings, engine objects and structs, [Serializable]
		// classes and structs, and arrays and Lists of these.
		static bool Serializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(type.GetGenericArguments()[0]);
			if (type.Assembly == typeof(Object).Assembly && type.IsValueType)
				return true;
			return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsInterface && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericTypeDefinition && (type.IsValueType || type.Namespace == null || !type.Namespace.StartsWith("System"));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool engine)
		{
			// Nulls stay null here, while Unity gives a null string, array, List or [Serializable]
			// class field of a game type an empty or new value.
			if (value == null)
				return null;
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string)
				return value;
			if (value is Delegate d)
				return d.Target is Object target && map.TryGetValue(target, out Object newTarget) ? Delegate.CreateDelegate(d.GetType(), newTarget, d.Method) : d;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map, depth, engine), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map, depth, engine));
				return copy;
			}
			if (depth > 10 || type.Assembly == typeof(Object).Assembly && type.IsValueType)
				return value;
			if (!Serializable(type))
				return engine ? value : null;
			object result = type.IsValueType ? value : CreateUninitialised(type);
			CopyFields(value, result, type, map, depth + 1);
			return result;
		}

		static object CreateUninitialised(Type type)
		{
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}
