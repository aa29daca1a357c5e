/*
 * Holds one actor's number and seat, its dealt and final card arrays, and an integer HukumCard
 * value.
 */
namespace AssemblyCSharp
{
	public class GameCards
	{
		public GameCards ()
		{
		}

		public int ActorNr{ get; set;}

		public int Possition{ get; set;}

		public Card[] Cards{ get; set;}

		public Card[] FinalCards{ get; set;}

		public int HukumCard{ get; set;}
	}
}
