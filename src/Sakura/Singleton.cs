using UnityEngine;
using System;

namespace Sakura {
	public class Singleton<Type> : CustomMonoBehaviour where Type : CustomMonoBehaviour {

		/// <summary>
		/// The instance of the singleton object.
		/// </summary>
    protected static Type _instance;

		/// <summary>
		/// Singleton Insntance Getter.
		/// </summary>
		public static Type Instance {
			// Looks up the object on first access, and again once the cached object is destroyed,
			// because Unity's null check is true for destroyed objects. Returns null when no
			// instance exists.
			get {
				if (_instance == null) {
					_instance = (Type)FindObjectOfType(typeof(Type));
				}
				return _instance;
			}
		}

	}

}
