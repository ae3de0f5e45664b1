using UnityEngine;
using UnityEngineWrapper;

/// <summary>
/// Sets depth from height so objects lower on screen get a smaller z and sort in front, e.g. y =
/// 2.5 gives z = 25.
/// </summary>
public class ActorZPositionUpdater : IActorZPositionUpdater
{
    /// <summary>
    /// Transform wrapper that is being affected by this script.
    /// </summary> 
    IUnityTransform tfm;

    /// <summary>
    /// Relation between the Y and Z axes.
    /// </summary>
    const int MULTIPLIER = 10;

    /// <summary>
    /// Constructor of the ActorZPositionUpdater. Sets a local reference to the received transform.
    /// </summary>
    public ActorZPositionUpdater(IUnityTransform tfm)
    {
        this.tfm = tfm;
    }
   
    /// <summary>
    /// Updates the z component of this object's transform to match the Y * MULTIPLIER.
    /// </summary>
    public void UpdateZPosition()
    {
        Vector3 pos = tfm.position;
        pos.z = pos.y * MULTIPLIER;
        tfm.position = pos;
    }
}
