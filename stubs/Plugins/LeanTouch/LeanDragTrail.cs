// Stand-in for the Lean Touch plug-in: LeanDragTrail, which keeps a line for each finger that is
// down and has WritePositions fill it.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanDragTrail : MonoBehaviour
    {
        private List<LeanFinger> _fingers;
        private List<LineRenderer> _lines;

        protected virtual void OnEnable()
        {
            LeanTouch.OnFingerSet += OnFingerSet;
            LeanTouch.OnFingerUp += OnFingerUp;
        }

        protected virtual void OnDisable()
        {
            LeanTouch.OnFingerSet -= OnFingerSet;
            LeanTouch.OnFingerUp -= OnFingerUp;
        }

        /// <summary>Finds or makes the finger's line, then has WritePositions fill it.</summary>
        protected virtual void OnFingerSet(LeanFinger finger)
        {
            if (_fingers == null)
            {
                _fingers = new List<LeanFinger>();
                _lines = new List<LineRenderer>();
            }

            var index = _fingers.IndexOf(finger);
            if (index < 0)
            {
                index = _fingers.Count;
                _fingers.Add(finger);
                _lines.Add(null);
            }

            // A line lost with a scene change is made anew.
            if (_lines[index] == null)
            {
                var lineObject = new GameObject("Drag Trail");
                lineObject.transform.SetParent(transform);
                _lines[index] = lineObject.AddComponent<LineRenderer>();
            }

            WritePositions(_lines[index], finger);
        }

        /// <summary>Removes the finger's line.</summary>
        protected virtual void OnFingerUp(LeanFinger finger)
        {
            var index = _fingers == null ? -1 : _fingers.IndexOf(finger);
            if (index < 0) return;

            if (_lines[index] != null)
            {
                Destroy(_lines[index].gameObject);
            }

            _fingers.RemoveAt(index);
            _lines.RemoveAt(index);
        }

        /// <summary>Draws the finger's path: its start, then every snapshot.</summary>
        protected virtual void WritePositions(LineRenderer line, LeanFinger finger)
        {
            line.numPositions = finger.Snapshots.Count + 1;
            line.SetPosition(0, finger.StartScreenPosition);
            for (var i = 0; i < finger.Snapshots.Count; i++)
            {
                line.SetPosition(i + 1, finger.Snapshots[i].ScreenPosition);
            }
        }
    }
}
