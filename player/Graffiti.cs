namespace Player
{
	/// <summary>
	/// Graffiti: the pooled graffiti and its tagger, their settings, and the levels' graffiti
	/// spawners.
	/// </summary>
	static class Graffiti
	{
		public static void SetUpLevelManager(LevelManager levels)
		{
		}
	}
}
