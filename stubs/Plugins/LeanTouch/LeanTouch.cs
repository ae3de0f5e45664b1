// Stand-in for the Lean Touch plug-in: the LeanTouch component that turns touches into fingers.
// There is no touch device; the start program feeds touches through SetTouch and ReleaseTouch.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>
    /// Each Update turns the touches fed by the host into fingers: a new touch becomes a finger
    /// that is Down; a held finger moves and records a snapshot; a released finger is Up for one
    /// frame and is removed the frame after. OnFingerSet is raised for every finger that is down,
    /// OnFingerUp for each released finger and OnFingerTap when the release was a tap.
    /// </summary>
    public class LeanTouch : MonoBehaviour
    {
        /// <summary>
        /// Longest press, in unscaled seconds, that still counts as a tap; also the longest pause
        /// between a tap and the next press for the two to count as one streak (TapCount).
        /// </summary>
        public const float TapThreshold = 0.2f;

        /// <summary>
        /// Pixels a tap may move from its start, and the greatest distance between the taps of a
        /// streak.
        /// </summary>
        public const float TapRadius = 30f;

        public static event Action<LeanFinger> OnFingerSet;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerTap;

        // Fed by the host: touch id -> current screen position, for every touch that is down.
        private static readonly Dictionary<int, Vector2> touches = new Dictionary<int, Vector2>();
        private static readonly List<LeanFinger> fingers = new List<LeanFinger>();
        private static LeanTouch current;
        private static float clock;
        private static float lastTapTime;
        private static Vector2 lastTapPosition;
        private static int lastTapCount;

        /// <summary>Host feed: the touch id is down at this pixel position (call again to move it).</summary>
        public static void SetTouch(int id, Vector2 screenPosition)
        {
            touches[id] = screenPosition;
        }

        /// <summary>Host feed: the touch id is lifted.</summary>
        public static void ReleaseTouch(int id)
        {
            touches.Remove(id);
        }

        /// <summary>
        /// The fingers of this frame, including those that are Up this frame. With a required
        /// count above zero, the list is empty unless exactly that many fingers are returned.
        /// </summary>
        public static List<LeanFinger> GetFingers(bool ignoreStartedOverGui, int requiredFingerCount = 0)
        {
            var result = new List<LeanFinger>();
            foreach (var finger in fingers)
            {
                if (ignoreStartedOverGui && finger.StartedOverGui) continue;
                result.Add(finger);
            }

            if (requiredFingerCount > 0 && result.Count != requiredFingerCount)
            {
                result.Clear();
            }

            return result;
        }

        protected virtual void OnEnable()
        {
            current = this;
            touches.Clear();
            fingers.Clear();
            clock = 0f;
            lastTapTime = float.NegativeInfinity;
            lastTapCount = 0;
        }

        protected virtual void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        protected virtual void Update()
        {
            if (current != this) return;

            var deltaTime = Time.unscaledDeltaTime;
            clock += deltaTime;

            fingers.RemoveAll(finger => finger.Up);

            foreach (var finger in fingers)
            {
                finger.Down = false;
                finger.Age += deltaTime;
                finger.LastScreenPosition = finger.ScreenPosition;

                Vector2 position;
                if (touches.TryGetValue(finger.Index, out position))
                {
                    finger.ScreenPosition = position;
                    finger.Snapshots.Add(new LeanSnapshot(finger.Age, position));
                }
                else
                {
                    finger.Up = true;
                }
            }

            foreach (var touch in touches)
            {
                if (fingers.Exists(finger => finger.Index == touch.Key)) continue;

                var finger = new LeanFinger(touch.Key, touch.Value);
                finger.Snapshots.Add(new LeanSnapshot(0f, touch.Value));
                fingers.Add(finger);
            }

            // Handlers may feed or release touches; the fingers of this frame are fixed already.
            foreach (var finger in fingers.ToArray())
            {
                if (!finger.Up)
                {
                    OnFingerSet?.Invoke(finger);
                    continue;
                }

                OnFingerUp?.Invoke(finger);

                if (finger.Age <= TapThreshold
                    && Vector2.Distance(finger.StartScreenPosition, finger.ScreenPosition) <= TapRadius)
                {
                    var pressTime = clock - finger.Age;
                    var continuesStreak = pressTime - lastTapTime <= TapThreshold
                        && Vector2.Distance(finger.StartScreenPosition, lastTapPosition) <= TapRadius;

                    finger.TapCount = continuesStreak ? lastTapCount + 1 : 1;
                    lastTapCount = finger.TapCount;
                    lastTapTime = clock;
                    lastTapPosition = finger.ScreenPosition;

                    OnFingerTap?.Invoke(finger);
                }
            }
        }
    }
}
