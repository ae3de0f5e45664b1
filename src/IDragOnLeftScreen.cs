/*
 * Declares a drag reader: delta position, direction angle and magnitude, moving and stopped flags,
 * settings and an enable switch. GetLeftScreenLineSnapshots turns Lean snapshots into points and
 * reports success through an out flag.
 */
using Lean.Touch;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public interface IDragOnLeftScreen
{
    Vector3 DeltaPosition { get; }
    float DirectionMagnitude { get; }
    float DirectionToMoveTo { get; }
    bool Moving { get; }
    DragSettingsSO Settings { get; set; }
    bool Stopped { get; }
    bool UseDirection { get; }
    bool Enabled { get; set; }

    void Clean();

    Vector3[] GetLeftScreenLineSnapshots(Vector3 startPosition,
        List<LeanSnapshot> snapshots, out bool operationSucessful);
}
