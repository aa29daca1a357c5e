namespace AssemblyCSharp
{
	/// <summary>
	/// The values of PlayerController.PlayerType: BLANK unmarked (a seat's reset value), PACK a
	/// packed player and GUEST one who joined mid-hand and waits for the next.
	/// </summary>
	public enum PlayerTypeEnum
	{
		BLANK = 0,
		PACK = 1,
		GUEST = 2
	}
}
