public static class GameConstants
{
	/// <summary>
	/// The lobby of each game type, in the order of the table rules (0 normal, 1 open, 2 private,
	/// 3 joker, then muflis); the names are those the game controller joins.
	/// </summary>
	static readonly string[] Lobbies = { "normal_table11", "open_table11", "private_table11", "joker_table11", "muflis_table11" };

	public static string gameTypeString(int gameType)
	{
		return Lobbies[gameType];
	}
}
