/*
 * Wraps a Transform and forwards its position, rotation, scale and hierarchy calls. Only the
 * transform getter guards against a null wrapped Transform; the other members dereference it
 * directly.
 */
using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityTransform : IUnityObject<Transform>
    {
        Vector3 position { get; set; }
        /// <summary>
        /// localPosition is measured in the parent's space, while position is in world space.
        /// </summary>
        Vector3 localPosition { get; set; }
        Quaternion rotation { get; set; }
        Quaternion localRotation { get; set; }
        /// <summary>
        /// localScale is relative to the parent; the wrapper has no world-scale setter.
        /// </summary>
        Vector3 localScale { get; set; }
        int childCount { get; }
        Transform transform { get; }
        /// <summary>
        /// The index runs from 0 to childCount - 1, and Unity throws for an index outside that
        /// range.
        /// </summary>
        Transform GetChild(int index);
        /// <summary>
        /// Find searches only direct children by name, or a path such as "Arm/Hand". It also finds
        /// inactive children and returns null when nothing matches.
        /// </summary>
        Transform Find(string name);
        /// <summary>
        /// SetParent keeps the world position by default, so the local values change to compensate.
        /// </summary>
        void SetParent(Transform parent);
    }

    public class UnityTransform : IUnityTransform
    {
        private readonly Transform transformComponent;

        public UnityTransform(Transform transform)
        {
            transformComponent = transform;
        }

        public Transform Value()
        {
            return transformComponent;
        }

        public Vector3 position
        {
            get { return transformComponent.position; }
            set { transformComponent.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transformComponent.localPosition; }
            set { transformComponent.localPosition = value; }
        }

        public Quaternion rotation
        {
            get { return transformComponent.rotation; }
            set { transformComponent.rotation = value; }
        }

        public Quaternion localRotation
        {
            get { return transformComponent.localRotation; }
            set { transformComponent.localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return transformComponent.localScale; }
            set { transformComponent.localScale = value; }
        }

        public int childCount
        {
            get { return transformComponent.childCount; }
        }

        public Transform transform
        {
            // The comparison uses Unity's overloaded ==, so a destroyed Transform also yields null
            // here instead of throwing.
            get { return transformComponent == null ? null : transformComponent.transform; }
        }

        public Transform GetChild(int index)
        {
            return transformComponent.GetChild(index);
        }

        public Transform Find(string name)
        {
            return transformComponent.Find(name);
        }

        public void SetParent(Transform parent)
        {
            transformComponent.SetParent(parent);
        }
    }
}
