/*
 * Exposes a preferred spawn amount range and whether its minimum must be forced.
 */
using Sakura;

public interface IEnemySpawnSettings
{
    RangedInt PreferredSpawnAmount { get; }
    bool ForceMinSpawnAmount { get; }
}
