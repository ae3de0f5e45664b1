/*
 * Snapshots each of the actor's sprite renderers at construction (local position, rotation, local
 * scale and sprite), and Restore writes those values back. Restore pairs index i of each list with
 * Actor.Rdrs[i], so it relies on that list keeping the same renderers in the same order.
 */
using UnityEngine;
using UnityEngineWrapper;
using System.Collections.Generic;

public class ActorRig : IActorRig 
{
    public ActorRig(IActor actor)
    {
        this.Actor = actor;

        Tfms = new List<IUnityTransform>();
        OriginalPositions = new List<Vector3>();
        OriginalRotations = new List<Quaternion>();
        OriginalScales = new List<Vector3>();
        OriginalSprites = new List<Sprite>();

        for (int i = 0; i < this.Actor.Rdrs.Count; i++)
        {
            UnityTransform iTfm = new UnityTransform(this.Actor.Rdrs[i].transform);
            Tfms.Add(iTfm);

            OriginalPositions.Add(iTfm.localPosition);
            // World rotation is recorded and restored here, while position and scale are local.
            OriginalRotations.Add(iTfm.rotation);
            OriginalScales.Add(iTfm.localScale);
            OriginalSprites.Add(this.Actor.Rdrs[i].sprite);
        }
    }

    public IActor Actor { get; private set; }
    public List<IUnityTransform> Tfms { get; private set; }
    public List<Vector3> OriginalPositions { get; private set; }
    public List<Quaternion> OriginalRotations { get; private set; }
    public List<Vector3> OriginalScales { get; private set; }
    public List<Sprite> OriginalSprites { get; private set; }

    public void Restore()
    {
        for (int i = 0; i < Tfms.Count; i++)
        {
            Tfms[i].localPosition = OriginalPositions[i];
            Tfms[i].rotation = OriginalRotations[i];
            Tfms[i].localScale = OriginalScales[i];

            Actor.Rdrs[i].sprite = OriginalSprites[i];
        }
    }
}
