using UnityEngine;
using Sakura;

/// <summary>
///To be used along <see cref="ObjectPool">ObjectPool</see> and <see cref="ObjectPoolManager"/>
/// </summary>
public class PooledObject : APooledObject
{
    /// <summary>
    /// Spawn and despawn hooks are left empty, so this type only marks a prefab as poolable.
    /// </summary>
    public override void OnSpawn()
    {
    }

    public override void OnDespawn()
    {
    }
}
