/*
 * Integer codes for the four suits, clubs 0 to spades 3, and the thirteen card ranks.
 */
namespace AssemblyCSharp
{
	public class CardConstants
	{
		public const int CARD_TYPE_CLUBS = 0;
		public const int CARD_TYPE_DIAMONDS = 1;
		public const int CARD_TYPE_HEARTS = 2;
		public const int CARD_TYPE_SPADES = 3;

		//kind of card
		public  const int CARD_A = 1;
		public  const int CARD_2 = 2;
		public  const int CARD_3 = 3;
		public  const int CARD_4 = 4;
		public  const int CARD_5 = 5;
		public  const int CARD_6 = 6;
		public  const int CARD_7 = 7;
		public  const int CARD_8 = 8;
		public const int CARD_9 = 9;
		public const int CARD_10 = 10;
		/// <summary>
		/// Face cards continue after 10: J 11, Q 12, K 13; ace sits at 1, below 2.
		/// </summary>
		public const int CARD_J = 11;
		public const int CARD_Q = 12;
		public const int CARD_K = 13;

	}
}
