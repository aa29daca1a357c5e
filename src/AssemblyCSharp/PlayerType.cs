namespace AssemblyCSharp
{
	/// <summary>
	/// PlayerController.PlayerType values as plain ints; PLAYER1 is the packed value that a side
	/// show checks against, as MyTurn does with 1.
	/// </summary>
	public static class PlayerType
	{
		public const int PACK = 1;
		public const int PLAYER1 = 1;
	}
}
