/*
 * Empty MonoBehaviour subclass; Singleton derives from it and constrains its type parameter to it.
 */
using UnityEngine;

namespace Sakura {
	public class CustomMonoBehaviour : MonoBehaviour {
	}

}
