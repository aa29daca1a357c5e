/*
 * Carries one player's user id, set once through the constructor.
 */
namespace AssemblyCSharp
{
	public class CardSeenModel
	{
		public CardSeenModel (string UserId)
		{
			this.UserId = UserId;
		}

		public string UserId;
	}
}
