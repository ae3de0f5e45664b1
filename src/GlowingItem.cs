using UnityEngine;

/// <summary>
/// An item holds at most one glow; a new one is only created when Glow is null.
/// </summary>
public class GlowingItem : Item, IGlowingItem
{
    public IItemGlow Glow { get; set; }

    public override void OnSpawn()
    {
        base.OnSpawn();

        // Skipped when a glow is still attached, so respawning never stacks a second glow on the
        // same item.
        if (ShouldCreateGlow()) CreateGlow();
    }

    public bool ShouldCreateGlow()
    {
        return Glow == null;
    }

    public void CreateGlow()
    {
        // Get a glow from the manager.
        GameObject glow = ItemsManager.Instance.ItemGlow.Spawn(true, true);
        Glow = glow.GetComponent<ItemGlow>();
        Glow.SetItem(this);
    }

    public void RemoveGlow()
    {
        // If there's no glow just don't do anything.
        if (Glow == null) return;

        // Despawn the glow and set it to null.
        Glow.Despawn();
        // Cleared so the next spawn sees no glow and creates a fresh one.
        Glow = null;
    }
}
