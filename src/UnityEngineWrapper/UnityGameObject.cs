/*
 * Wraps a GameObject and forwards activation, layer, component access and its transform. Both
 * gameObject and Value() return the same wrapped object, and no member checks it for null.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityGameObject : IUnityObject<GameObject>
    {
        bool activeInHierarchy { get; }
        int layer { get; set; }
        GameObject gameObject { get; }
        Transform transform { get; }
        void SetActive(bool value);
        T AddComponent<T>() where T : Component;
        T GetComponent<T>();
    }

    public class UnityGameObject : IUnityGameObject
    {
        private readonly GameObject go;

        public UnityGameObject(GameObject gameObject)
        {
            go = gameObject;
        }

        public GameObject Value()
        {
            return go;
        }

        public bool activeInHierarchy
        {
            // This is true only when this object and all its parents are active, unlike the
            // object's own flag that SetActive sets.
            get { return go.activeInHierarchy; }
        }

        public int layer
        {
            get { return go.layer; }
            // A layer is an index from 0 to 31, not a bit mask; the matching mask is 1 << layer.
            set { go.layer = value; }
        }

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public void SetActive(bool value)
        {
            go.SetActive(value);
        }

        public T AddComponent<T>() where T : Component
        {
            // This adds a new component on every call, even when one of type T is already present.
            // GetComponent finds an existing component without adding one.
            return go.AddComponent<T>();
        }

        /// <summary>
        /// T may be an interface (IVFX), as with GameObject.GetComponent.
        /// </summary>
        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }
}
