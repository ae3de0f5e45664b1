// Stand-in for the Unity engine: GameObject (name, tag, layer, active state, components).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;      // a prefab: outside the scene (EngineHost.CreatePrefab)
		bool m_ActiveSelf = true;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		/// <summary>Passing typeof(RectTransform) makes a UI object whose transform is a RectTransform.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			World.Register(this);
			Type transformType = components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
			m_Transform = (Transform)AddComponent(transformType);
			foreach (Type type in components)
			{
				if (type != transformType)
					AddComponent(type);
			}
		}

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset)
					return false;
				for (Transform t = m_Transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_ActiveSelf)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			World.SyncHierarchy(this);
		}

		/// <summary>
		/// This is a plain string comparison, while Unity also reports an error when the tag is not
		/// defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the [RequireComponent] types first; outside a scene build or clone, Awake/OnEnable run at once.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type needed = require.m_Type0;
				if (needed == typeof(RectTransform) && !(m_Transform is RectTransform))
					ReplaceTransformWithRect();
				else if (needed != null && typeof(Component).IsAssignableFrom(needed) && !typeof(Transform).IsAssignableFrom(needed) && GetComponent(needed) == null)
					AddComponent(needed);
			}
			if (typeof(Transform).IsAssignableFrom(componentType) && m_Transform != null)
				return m_Transform;
			return AddComponentExact(componentType);
		}

		internal Component AddComponentExact(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.Attach(this);
			components.Add(component);
			World.Register(component);
			return component;
		}

		// A UI component on a plain object turns its Transform into a RectTransform, as in Unity.
		void ReplaceTransformWithRect()
		{
			Transform old = m_Transform;
			RectTransform rect = (RectTransform)AddComponentExact(typeof(RectTransform));
			components.Remove(rect);
			components[components.IndexOf(old)] = rect;
			m_Transform = rect;
			rect.localPosition = old.localPosition;
			rect.localRotation = old.localRotation;
			rect.localScale = old.localScale;
			Transform parent = old.parent;
			foreach (Transform child in old.children.ToArray())
				child.SetParent(rect, false);
			old.Detach();
			rect.SetParent(parent, false);
			old.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(m_Transform, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children)
				CollectInChildren(child, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}
	}
}
