namespace AssemblyCSharp
{
	/// <summary>
	/// The kind of table; the first four follow the order of the table rules the server sends.
	/// </summary>
	public enum GameType
	{
		NORMAL_TABLE,
		OPEN_TABLE,
		PRIVATE_TABLE,
		JOKER_TABLE,
		MUFLIS_TABLE,
		AK47_TABLE,
		HUKUM
	}
}
