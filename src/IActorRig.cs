/*
 * Declares an actor's rig: the actor it belongs to, its transform list, lists of original
 * positions, rotations, scales and sprites, and a parameterless Restore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineWrapper;

public interface IActorRig
{
    IActor Actor { get; }

    // Originales de tfms del rig --------
    List<IUnityTransform> Tfms { get; }

    List<Vector3> OriginalPositions { get; }
    List<Quaternion> OriginalRotations { get; }
    List<Vector3> OriginalScales { get; }
    // -----------------------------------

    // Originales de renderers del rig ----------
    List<Sprite> OriginalSprites { get; }
    // ------------------------------------------

    void Restore();
}
