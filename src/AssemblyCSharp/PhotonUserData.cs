/*
 * Holds per-player and per-table data objects, plus PlayerContainer, which maps the server's seat
 * positions 0 to 6 onto seven local PlayerController slots, with slot 0 as the local player.
 * SetOffset must come first: it stores the local player's server position. Get, GetLocalPosition
 * and the Add, Enable, Pack and Remove methods throw while the offset is -1. Occupants and
 * PosIDDic track everyone seated, and ActiveSet tracks those still in the play loop; all three are
 * keyed by server position. The Find methods walk down from a start seat, wrapping from 0 to 6,
 * until they reach an active seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Per-player record whose first nine properties match ActorDetail in the model namespace, with
	/// Time, ChalValue and LastChalStatus added.
	/// </summary>
	public class PhotonUserData
	{
		public PhotonUserData ()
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

		public float Time{ get; set;}

		public string ChalValue{ get; set;}

		public string LastChalStatus{ get; set;}

	}
}

namespace AssemblyCSharp
{
	public class PlayerStatusModel 
	{
		public PlayerStatusModel (bool PlayerStatus)
		{
			this.PlayerStatus = PlayerStatus;
		}

		/// <summary>
		/// A single flag, set once by the constructor.
		/// </summary>
		public bool PlayerStatus;
	}
}

namespace AssemblyCSharp
{
	/// <summary>
	/// The from and to integers both stay 0 when built with the empty constructor.
	/// </summary>
	public class SideShowData
	{
		public SideShowData ()
		{
		}

		public int from;

		public int to;
	}

}

namespace AssemblyCSharp
{
	public class TableRules
	{
		public TableRules ()
		{
			
		}

		public string BootAmt{ get; set;}

		public string MaxBlind{ get; set;}

		public string MaxChaal{ get; set;}

		public int MaxPot{ get; set;}
	}

}

namespace AssemblyCSharp
{
	public class NewPlayerContainer
	{
		private List<PlayerController> Players;

		public NewPlayerContainer (List<PlayerController> Players)
		{
			this.Players = Players;
			// Accepts only a list of exactly five controllers; any other count throws. It keeps
			// the caller's list reference.
			if (this.Players.Count != 5) {
				throw new Exception("Please input proper length array");
			}
		}


	}
}
namespace AssemblyCSharp
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	//Container for local player/real player---{2}
	//The players share the same index with player object array
	//The index numbers of players are by their actual physical position
	//PlayerContainer does the offset magic to correct it
	public class PlayerContainer
	{
		/// <summary>
		/// Seven controllers indexed by local slot; slot 0 is the local player, as GetMePlayer
		/// shows.
		/// </summary>
		private List<PlayerController> Players;

		/// <summary>
		/// Maps server position to player ID for every seated player; GetUsingID and GetPosUsingID
		/// search it by value.
		/// </summary>
		private Dictionary<int,int> PosIDDic = new Dictionary<int, int> ();

		private HashSet<int> ActiveSet=new HashSet<int>(); // Only 7 playing players
		private Dictionary<int,int> Occupants=new Dictionary<int, int>(); //keeps track of all occupants
		private Dictionary<PlayerController,int> PlayerPosMap=new Dictionary<PlayerController, int>(); // Player>Pos Index
		private int Offset=-1; //correction factor for pos values
		// ---------
		public PlayerContainer(List<PlayerController> Players)
		{
			this.Players = Players;
			// Exactly seven controllers are required, one for each seat position 0 to 6.
			if (this.Players.Count != 7) {
				throw new Exception("PlayerContainer!!!!!!!!!!!!!!!!!!!!!!!!!!Please input proper length array");
			}
		}
		// ---------
		// Gives the offset correction factor
		public void SetOffset(int Offset)
		{
			Debug.Log ("User_Position!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + Offset);
			// PlayerPosMap is built by calling Get for each server position, so the offset must be
			// stored before the loop. Occupants is emptied here, while ActiveSet and PosIDDic are
			// emptied only by Reset.
			this.Offset=Offset;
			PlayerPosMap.Clear();
			Occupants.Clear();
			for(int PosIndex=0;PosIndex<Players.Count;PosIndex++) // (PosIndex) is the physical pos index    
			{
			   PlayerPosMap.Add(Get(PosIndex), PosIndex); // Create a Player-Pos dictionary
			}
		}
		// ---------

	    public PlayerController Get(int GlobalPosition)
	    {
            Debug.Log("Player Position From Server " + GlobalPosition);
			if (Offset == -1) 
			{
				throw new Exception("Get!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			// Rotates positions so the local player's seat maps to slot 0. With Offset 2: position
			// 2 gives 7, minus 7 is 0; position 4 gives 5; position 0 gives 9, minus 7 is 2. With
			// Offset and GlobalPosition both in 0 to 6, the result stays in 0 to 6.
			int LocalPos = 7 + Offset - GlobalPosition;
			if (LocalPos > 6) 
			{
				LocalPos -= 7;
			}
			return Players [LocalPos];
		}
		
		public PlayerController GetPlayerUsingLocal(int LocalPosition)
		{
			if (Offset == -1) 
			{
				throw new Exception("GetPlayerUsingLocal!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			// Indexes the array directly with no conversion; the offset check is the only guard.
			return Players [LocalPosition];
		}
        
		public PlayerController GetMePlayer()
		{
			// Slot 0 is where Get places the position equal to Offset.
			return Players [0];
		}
		public int GetMyPosition()
		{
			// Returns -1 before SetOffset and after Reset.
			return Offset;
		}
        // Returns players corresponding Local Array Position:
	    public int GetLocalPosition(int GlobalPosition)
	    {
			if (Offset == -1) 
			{
				throw new Exception("GetLocalPosition!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			// Same rotation as Get, but returns the slot instead of the controller.
			int LocalPos = 7 + Offset - GlobalPosition;
			if (LocalPos > 6) 
			{
				LocalPos -= 7;
			}
			return LocalPos;
		}
		//Use this function to take a player in the play loop ---{3}
		//Add player in the list and activate them
		public void AddActivePlayer(int Position,int ID)
	    {
			if (Offset == -1) 
			{
				throw new Exception("AddActivePlayer!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			// Dictionary.Add throws if the position is already seated, so a seat must be removed
			// before it is filled again. Unlike Enable, no 0 to 6 range check is made.
			Occupants.Add(Position, ID);
			ActiveSet.Add(Position);
			PosIDDic.Add (Position,ID);
		}
		public void AddPackPlayer(int Position,int ID)
		{
			if (Offset == -1) 
			{
				throw new Exception("AddPackPlayer!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			// Seats the player without entering the play loop, so the Find methods and
			// GetActivePlayers skip this position.
			Occupants.Add(Position,ID);
			PosIDDic.Add (Position,ID);
		}
		
		public void AddGuestPlayer (int Position,int ID)
		{
			if (Offset == -1)
			{
				throw new Exception ("AddGuestPlayer!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			Occupants.Add (Position, ID);
			PosIDDic.Add (Position, ID);
		}
		public void Enable(int Position,int ID)
		{
			if (Offset == -1)
			{
				throw new Exception("Enable!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
			if (Position < 0 || Position > 6)
			{
				throw new Exception("Enable!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Please input valid value");
			}
			// Same as AddActivePlayer, except that positions outside 0 to 6 are rejected first.
			Occupants.Add(Position, ID);
			ActiveSet.Add(Position);
			PosIDDic.Add (Position,ID);
		}

        /// <summary>
        /// Walks seated positions in ascending order, skipping bots and humans in the background;
        /// the first remaining human decides, giving true only if their ID is this client's Photon
        /// ID. If only bots or background players remain, the result is whether this client is
        /// master. Example: seats {1: bot, 3: ID 8, 4: ID 12} with local ID 8 return true at seat
        /// 3.
        /// </summary>
        public bool isValidUser()
        {
            int _photonID = PhotonNetwork.player.ID;
            List<int> keys = new List<int>(Occupants.Keys);
            keys.Sort();
            foreach (int key in keys)
            {
                PlayerController controller = Get(key);
                if (controller.IsBot)
                {
                    continue;
                }
                else if (!controller.InBackground && _photonID != Occupants[key])
                {
                    return false;
                }
                else if (!controller.InBackground && _photonID == Occupants[key])
                {
                    return true;
                }
            }
            return PhotonNetwork.isMasterClient;
        }
        public bool ContainsPhotonID(int PhotonID)
        {
            // Matches any seated player, active or packed.
            if (Occupants.ContainsValue(PhotonID))
            {
                return true;
            }
            return false;
        }
        //Use this function to remove player in the play loop ---{3}
        //Remove player from the list and deactivate them
        public void PackPlayer(int Position)
	    {
			if (Offset == -1)
			{
				throw new Exception("PackPlayer!!!!!!!!!! Please set offset first");
			}
			if ( Position < 0 || Position > 6) 
			{
				throw new Exception("PackPlayer!!!!!!!!!!!!!!!!!!!!!!Please input valid value");
			}
			// Only leaves the play loop. The seat stays in Occupants and PosIDDic, so
			// GetAllPlayers and the ID lookups still find the player.
			ActiveSet.Remove (Position);
		}
		public void RemovePlayer(int Position)
		{
			if (Offset == -1) {
				throw new Exception("RemovePlayer!!!!!!!!!!!!!!!!!!!!Please set offset first");
			}
	
			if ( Position < 0 || Position > 6) {
				throw new Exception("RemovePlayer!!!!!!!!!!!!!!!!!!!!!!!!!!Please input valid value");
			}
			
			// Clears the seat from all three maps, so the Add methods can fill it again.
			ActiveSet.Remove (Position);
			Occupants.Remove (Position);
			PosIDDic.Remove (Position);
		}
        //Traverse the Pos of active players in anti-clockwise order from CurrentPosition---{3}
        //Current position is not included
        public int FindPreviousPlayer(int CurrentPosition)
        {
			// An empty ActiveSet returns -1 here, because the search below would never end.
			if (ActiveSet.Count == 0) 
			{
				return -1;
			}

			// Starts one seat below and wraps from 0 back to 6. If CurrentPosition is the only
			// active seat, the loop comes round and returns it. Example: active {1, 4} starting
			// from 1 checks 0, then 6, 5, 4, and returns 4.
			int NextPlayerPosition = CurrentPosition - 1;
			if (NextPlayerPosition < 0) 
			{
				NextPlayerPosition = 6;
			}
			while (!ActiveSet.Contains(NextPlayerPosition)) 
			{
				NextPlayerPosition--;
				if (NextPlayerPosition < 0) 
				{
					NextPlayerPosition = 6;
				}
			}
            return NextPlayerPosition;
        }
		// Get active players (Play loop) in anti-clockwise order:
		public List<PlayerController> GetActivePlayers()
		{
			List<PlayerController> LivePlayers = new List<PlayerController> ();
			// Ordered by ascending server position, with each position converted to its controller
			// through Get.
			for (int i = 0; i <= 6; i++) 
			{
				if (ActiveSet.Contains(i)) 
				{
					LivePlayers.Add (Get (i));
				}
			}
			return LivePlayers;
		}
		// Get all players:
		public List<PlayerController> GetAllPlayers()
		{
			List<PlayerController> LivePlayers = new List<PlayerController> ();
			for (int i = 0; i <= 6; i++) 
			{
				if(Occupants.ContainsKey(i)){
					LivePlayers.Add (Get (i));
				}
			}
			return LivePlayers;
		}

		public PlayerController GetUsingID(int ID)
		{
			// Linear scan; the first position holding ID wins, and null is returned when none
			// does, as GetPosUsingID returns -1.
			foreach (int Position in PosIDDic.Keys) 
			{
				int _ID=PosIDDic [Position];
				if (_ID == ID) 
				{
					return Get (Position);
				}
			}
			return null;
		}

		public int GetPosUsingID(int ID)
		{
			foreach (int Position in PosIDDic.Keys) 
			
			{
				int _ID=PosIDDic [Position];
				if (_ID == ID) 
				{
					return Position;
				}
			}
			return -1;
		}

		//Get dealer from play loop
		public PlayerController GetDealer()
		{
			// Searches only the play loop, so a packed dealer is not found and null is returned.
			List<PlayerController> Players = GetActivePlayers ();
			foreach (PlayerController player in Players) 
			{
				if(player.IsDealer==true)
				{
					return player;
				}
			}
			return null;
		}
		public int GetPosUsingPlayer(PlayerController Controller)
		{
		    if ( Controller == null) 
			{
				return -1;
			}
			// PlayerPosMap is filled by SetOffset and gives a controller's server position; null
			// or unknown controllers give -1.
			if (PlayerPosMap.ContainsKey (Controller)) 
			{
			    return PlayerPosMap[Controller];
			}
			return -1;
		}

		public void Reset()
		{
			// Setting Offset back to -1 makes the guarded methods throw until SetOffset runs
			// again; PlayerPosMap is left as it was.
			Offset = -1;
			Occupants.Clear ();
			ActiveSet.Clear ();
			PosIDDic.Clear ();
		}
		//Traverse the Pos of active players in anti-clockwise from dealer---{4}
		//Includes dealer position calculations if dealer is present and also active---{3}
		//if dealer is at index 2 and after that only 3 is in playloop then loop terminates at 3
		public int FindNextChaalFromDealer(int DealerPosition)
        {
			// Requires at least one active seat: there is no -1 return here, and an empty
			// ActiveSet would keep the loop running. The dealer's own seat is reached only after a
			// full wrap, so it is returned only when no other seat is active. Example: dealer 2
			// with active {0, 5} checks 1, then 0, and returns 0.
			int NextPlayerPosition = DealerPosition - 1;
			if (NextPlayerPosition < 0) 
			{
				NextPlayerPosition += 7 ;
			}
			while (!ActiveSet.Contains(NextPlayerPosition)) 
			{
				NextPlayerPosition--;
				if (NextPlayerPosition < 0) 
				{
					NextPlayerPosition += 7;
				}
			}
			return NextPlayerPosition;
		}

		//Traverse the Pos of active players in anti-clockwise from CurrentChaalPosition---{5}
		//Excludes CurrentChaalPosition pos
		public int FindNextChaalFromPlayer(int CurrentChaalPosition)
		{
		    if (ActiveSet.Count == 0)
		    {
		        return -1;
		    }

		    // Same downward, wrapping walk as FindNextDealer, including the -1 for an empty play
		    // loop.
		    int NextPlayerPosition = CurrentChaalPosition - 1;
		    if (NextPlayerPosition < 0) 
			{
				NextPlayerPosition += 7 ;
			}
			while (!ActiveSet.Contains(NextPlayerPosition)) 
			{
				NextPlayerPosition--;
				if (NextPlayerPosition < 0) 
				{
					NextPlayerPosition += 7 ;
				}
			}
			return NextPlayerPosition;
		}
			
		//Traverse the Pos of active players in anti-clockwise from PreviousDealerPos---{3}
		//Excludes PreviousDealerPos position
		public int FindNextDealer(int PreviousDealerPos)
		{
			if (ActiveSet.Count == 0) 
			{
				return -1;
			}
			int NextPlayerPosition = PreviousDealerPos - 1;
			if (NextPlayerPosition < 0) 
			{
				NextPlayerPosition += 7 ;
			}
			while (!ActiveSet.Contains(NextPlayerPosition)) 
			{
				NextPlayerPosition--;
				if (NextPlayerPosition < 0) 
				{
					NextPlayerPosition += 7 ;
				}
			}
			return NextPlayerPosition;
		}
		public Dictionary<int,PlayerController> GetActivePlayersWithPos()
		{
			// Keyed by server position, not by local slot.
			Dictionary<int,PlayerController> LivePlayers = new Dictionary<int,PlayerController> ();
			for (int i = 0; i <= 6; i++) 
			{
				if(ActiveSet.Contains(i))
				{
					LivePlayers.Add(i,Get (i));
				}
			}
			return LivePlayers;
		}

		public bool IsOccupant(PlayerController Player)
		{
			// Checks PlayerPosMap, which SetOffset fills with all seven controllers, rather than
			// Occupants.
			int SlotIndex = GetPosUsingPlayer (Player);
			if (SlotIndex == -1) 
			{
				return false;
			}
			return true;
		}

		public int GetEmptySlot()
		{
			// Returns the lowest unseated position, or -1 when all seven are taken.
			for(int i=0;i<=6;i++)
			{
				if(!Occupants.ContainsKey (i))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
