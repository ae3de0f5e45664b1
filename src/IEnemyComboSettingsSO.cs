/// <summary>
/// Adds a minimum attack distance and a wait-after time to a combo's element list.
/// </summary>
public interface IEnemyComboSettingsSO : IComboSettingsSO
{
    float MinimumAttackDistance { get; }
    float WaitAfter { get; }
}
