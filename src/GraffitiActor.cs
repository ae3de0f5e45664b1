/*
 * Wraps the transform at Awake and refreshes the Z position every frame; Tfm is created first
 * because the updater is built from it.
 */
using UnityEngine;
using UnityEngineWrapper;

public class GraffitiActor : MonoBehaviour
{
    public IUnityTransform Tfm { get; protected set; }
    public IActorZPositionUpdater ZPositionUpdater { get; protected set; }

    private void Awake()
    {
        Tfm = new UnityTransform(this.transform);
        ZPositionUpdater = new ActorZPositionUpdater(Tfm);
    }

    private void Update()
    {
        ZPositionUpdater.UpdateZPosition();
    }
}
