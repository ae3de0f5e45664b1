// Stand-in for the Unity engine: the EventSystems types the UI uses (no event system runs).
namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}
