using UnityEngine;

namespace UnityEngineWrapper
{
    public interface IUnityAnimator : IUnityObject<Animator>
    {
        bool enabled { get; set; }
        void Play(string stateName);
        void Play(string stateName, int layer, float normalizedTime);
        void SetTrigger(string name);
        void ResetTrigger(string name);
        void Stop();
    }

    /// <summary>
    /// The wrapped Animator may be null (a projectile without one); callers check Value() first.
    /// </summary>
    public class UnityAnimator : IUnityAnimator
    {
        private readonly Animator animator;

        public UnityAnimator(Animator animator)
        {
            this.animator = animator;
        }

        public Animator Value()
        {
            return animator;
        }

        public bool enabled
        {
            get { return animator.enabled; }
            set { animator.enabled = value; }
        }

        public void Play(string stateName)
        {
            animator.Play(stateName);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            animator.Play(stateName, layer, normalizedTime);
        }

        public void SetTrigger(string name)
        {
            animator.SetTrigger(name);
        }

        public void ResetTrigger(string name)
        {
            animator.ResetTrigger(name);
        }

        /// <summary>
        /// Animator has no Stop. A landed projectile must stop animating where it lies, so the
        /// animator is switched off and holds its current pose.
        /// </summary>
        public void Stop()
        {
            animator.enabled = false;
        }
    }
}
