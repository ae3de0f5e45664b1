/// <summary>
/// Holds compile-time string constants for five achievement ids and one leaderboard id, so callers
/// refer to these ids by field name instead of repeating literals.
/// </summary>
public static class GPGSIds
{
    public const string achievement_dummy5 = "ACHIEVEMENT_ID_5"; // achievement
    public const string leaderboard_top_punks = "LEADERBOARD_ID_TOP"; // leaderboard
    public const string achievement_dummy1 = "ACHIEVEMENT_ID_1"; // achievement
    public const string achievement_dummy2 = "ACHIEVEMENT_ID_2"; // achievement
    public const string achievement_dummy3 = "ACHIEVEMENT_ID_3"; // achievement
    public const string achievement_dummy4 = "ACHIEVEMENT_ID_4"; // achievement
}
