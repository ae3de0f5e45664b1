// Stand-in for the Lean Touch plug-in: LeanFinger, one touch as LeanTouch tracks it.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public LeanFinger(int index, Vector2 screenPosition)
        {
            Index = index;
            Down = true;
            StartScreenPosition = screenPosition;
            LastScreenPosition = screenPosition;
            ScreenPosition = screenPosition;
        }

        /// <summary>The touch id the host fed.</summary>
        public int Index { get; private set; }

        /// <summary>True on the first frame of the touch only.</summary>
        public bool Down { get; internal set; }

        /// <summary>True on the frame the touch was released, the last frame of the finger.</summary>
        public bool Up { get; internal set; }

        /// <summary>Unscaled seconds since the finger went down.</summary>
        public float Age { get; internal set; }

        /// <summary>
        /// Always false: the stand-in has no UI hit test, and touches fed by the host are game
        /// touches.
        /// </summary>
        public bool StartedOverGui { get; internal set; }

        /// <summary>Number of taps in the current streak; set when the finger is released as a tap.</summary>
        public int TapCount { get; internal set; }

        public Vector2 StartScreenPosition { get; private set; }

        /// <summary>The position of the previous frame.</summary>
        public Vector2 LastScreenPosition { get; internal set; }

        public Vector2 ScreenPosition { get; internal set; }

        /// <summary>One snapshot per frame while the finger is down, oldest first.</summary>
        public List<LeanSnapshot> Snapshots { get; } = new List<LeanSnapshot>();
    }
}
