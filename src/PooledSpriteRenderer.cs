/*
 * Pooled object exposing its SpriteRenderer through a wrapper interface, which Awake builds once.
 */
using UnityEngineWrapper;
using UnityEngine;
using Sakura;

[RequireComponent(typeof(SpriteRenderer))]
public class PooledSpriteRenderer : PooledObject
{
    public IUnitySpriteRenderer SpriteRndr { get; private set; }

    private void Awake()
    {
        // RequireComponent ensures this lookup finds a SpriteRenderer.
        SpriteRndr = new UnitySpriteRenderer(gameObject.GetComponent<SpriteRenderer>());
    }
}
