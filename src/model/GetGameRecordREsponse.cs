/*
 * Describes a game record: a current pot value and one UserData per actor. Each UserData carries
 * score, difference, hammer and cards, plus an ActorDetail whose fields match the first nine
 * properties of PhotonUserData.
 */
using System.Collections.Generic;

namespace model
{
	public class GuestGameRecord
	{
		public GuestGameRecord ()
		{
		}

		public List<UserData> UserData{ get; set;}

		public decimal CurrentPotValue{ get; set;}
	}
}

namespace model
{
	public class UserData
	{
		public UserData ()
		{
		}

		public ActorDetail ActorDetail{ get; set;}

		public int ActorNr{ get; set;}

		public int Position{ get; set;}

		public decimal Score{ get; set;}

		public decimal Difference{ get; set;}

		public string Hammer{ get; set;}

		/// <summary>
		/// Cards is a list while FinalCards is an array, the same pair of card fields GameCards has
		/// except for the list type.
		/// </summary>
		public List<AssemblyCSharp.Card> Cards{ get; set;}

		public AssemblyCSharp.Card[] FinalCards{ get; set;}

		public int HukumCard{ get; set;}
	}
}

namespace model
{
	public class ActorDetail
	{
		public ActorDetail ()
		{
		}

		public int ActorNr{ get; set;}

		public string UserId{ get; set;}

		public string DbUserId{ get; set;}

		public string PlayerState{ get; set;}

		public string PlayerType{ get; set;}

		public bool IsBot{ get; set;}

		public int Position{ get; set;}

		public bool IsCardSeen{ get; set;}

		public bool IsBackground{ get; set;}
	}
}
