namespace Player
{
	/// <summary>
	/// Crates and pickups: the crates the levels' item spawners drop, what they hold, and the
	/// item glow.
	/// </summary>
	static class Items
	{
		public static void SetUpManager(ItemsManager items)
		{
		}
	}
}
