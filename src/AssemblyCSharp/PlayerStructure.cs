/*
 * Stores player records in fixed arrays. PlayerModel is a serializable record of ID, chips,
 * hammers and server position. PlayerStructure keeps up to five of them by index, and
 * PlayerManager pairs each controller in its list with that index in PlayerTable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	[Serializable]
	public class PlayerModel
	{
		public int ID;

		public int Chips;

		public int Hammers;

		public int GlobalPosition;
	}

	//Serializable class for storing playerdata in an array----{1}
	[Serializable]
	public class PlayerStructure
	{
		private PlayerModel[] Players = new PlayerModel[5];

		public void Add(int index, PlayerModel PlayerModel)
		{
			// Only indices 0 to 4 are accepted; Remove and Get rely on the array's own bounds
			// check.
			if (index > 4 || index < 0) {
				throw new Exception();
			}
			this.Players [index] = PlayerModel;
		}

		public void Remove(int index)
		{
			this.Players [index] = null;
		}

		public PlayerModel Get(int index)
		{
			return this.Players [index];
		}
	}
}

namespace AssemblyCSharp
{
	public class PlayerManager : MonoBehaviour
	{
		private List<PlayerController> Players;

		private Dictionary<int,PlayerController> PlayerTable= new Dictionary<int, PlayerController>();
		public PlayerManager(List<PlayerController> Players)
		{
			this.Players = Players;
		}

		private void init()
	    {
			for (int i=0;i<Players.Count;i++)
			{
				PlayerTable.Add (i,Players[i]);
			}
		}
	}
}
