using UnityEngine;

/// <summary>
/// Grabbing relies on Projectile.Landed, so food cannot be picked up while still in flight.
/// </summary>
[RequireComponent(typeof(Projectile))]
public class Food : GlowingItem, IFood
{
    [Range(0f, 1f)]
    public float ultraBoost;
    [Range(0f, 10f)]
    public float hpRecover = 1f;

    /// <summary>
    /// Fires on every physics step while the hero overlaps, so a landed item is taken as soon as
    /// the hero touches it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (CanBeGrabbed(other))
        {
            BeGrabbed();
        }
    }

    public bool CanBeGrabbed(Collider2D other)
    {
        // Check if player's close to it and if it's no longer flying.
        return Projectile.Landed && other.CompareTag("Hero");
    }

    public void BeGrabbed()
    {
        // Boost the hero.
        Hero.Instance.Heal(hpRecover);
        Hero.Instance.FillUltra(ultraBoost);

        // Remove the glow and despawn.
        RemoveGlow();
        Despawn();
    }
}
