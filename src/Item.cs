/*
 * Base pooled item. At Awake it wraps its game object, transform, child sprite renderer and
 * optional Projectile, and it updates Z position every frame.
 */
using UnityEngine;
using UnityEngineWrapper;

public class Item : APooledObject, IItem
{
    public IUnityGameObject GO { get; private set; }
    public IUnityTransform Tfm { get; private set; }
    public IUnitySpriteRenderer SprRdr { get; private set; }
    public IProjectile Projectile { get; private set; }
    public IActorZPositionUpdater ZPositionUpdater { get; private set; }

    protected virtual void Awake()
    {
        GO = new UnityGameObject(this.gameObject);
        Tfm = new UnityTransform(this.transform);
        // Expects a child named "Sprite" that holds a SpriteRenderer.
        SprRdr = new UnitySpriteRenderer(Tfm.Find("Sprite").GetComponent<SpriteRenderer>());
        Projectile = GetComponent<Projectile>();
        // Only items that carry a Projectile are kept inside the level area.
        if (Projectile != null) Projectile.KeepInLevelArea = true;
        ZPositionUpdater = new ActorZPositionUpdater(Tfm);
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        ZPositionUpdater.UpdateZPosition();
    }

    public override void OnDespawn()
    {
    }

    public override void OnSpawn()
    {
    }
}
