using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// One playing card: cardType is the suit (0 to 3) and cardNumber the rank (2 to 14, ace 14).
	/// </summary>
	[Serializable]
	public class Card
	{
		public int cardType;
		public int cardNumber;

		public Card()
		{
		}

		public Card(int cardType, int cardNumber)
		{
			this.cardType = cardType;
			this.cardNumber = cardNumber;
		}
	}
}
