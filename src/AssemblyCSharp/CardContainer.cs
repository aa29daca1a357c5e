using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// One seat's hand, as the winner check compares it.
	/// </summary>
	[Serializable]
	public class CardContainer
	{
		public int Position;
		public Card[] Cards;
	}
}
