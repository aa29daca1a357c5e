/*
 * Holds the state of one Teen Patti table: the boot amount, limits, chips on the table, whose turn
 * it is, and the history of turns. Serialize and DeSerialize form a pair. Decimals travel as
 * invariant-culture strings in the *Str fields, and the other fields travel directly.
 * SetPlayerTurnPosition adds to a turn history that MaxBlindLimitCrossed and
 * GetLastPlayerTurnPosition read. Reset returns the amounts and turn fields to their starting
 * values and empties that history.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	[System.Serializable]
	public class TeenPattiGame
	{
		public const int BLIND = 0;
		public const int SEEN = 1;

		public const int NONE = -1;

		public const int ACTIVE = 0;
		public const int PACK = 1;
		public const int GUEST = 2;

		public long BootAmount;

		public long MaxBlind = -1;		

		public decimal MaxChaal = -1;
		public decimal MaxPot = -1;
		[SerializeField]
		private decimal ChipsOnTable;
		[SerializeField]
		private int PlayerTurnPosition = -1;
		public decimal PreviousStack = -1;
		public int PreviousChaalType = -1;
		public int CurrentTurnLevel = -1;
		public int PackedPlayerPosition = -1;
		public int WinnerPosition = -1;
		[SerializeField]
		public PhotonUserData PlayerTurnData;
		[SerializeField]
		private List<int> PlayersTurns = new List<int>();

		public int DealerPos = -1;

		public int SideShowFrom = -1;
		public int SideShowTo = -1;

		public String MaxChaalStr = String.Empty;
		public String MaxPotStr = string.Empty;
		public String ChipsOnTableStr = String.Empty;
		public string PreviousStackStr = string.Empty;

		public void AddChips(decimal Chips)
		{
			ChipsOnTable = ChipsOnTable + Chips;
		}

		public void Reset()
		{
			MaxBlind = -1;
			MaxChaal = -1;
			BootAmount = 0;
			MaxPot = -1;
			ChipsOnTable = 0;
			PlayerTurnPosition = -1;
			PreviousStack = -1;
			PreviousChaalType = -1;
			CurrentTurnLevel = -1;
			PackedPlayerPosition = -1;
			WinnerPosition = -1;
			PlayerTurnData = null;
			PlayersTurns.Clear();
		}

		/// <summary>
		/// JsonUtility does not write decimal fields, so the decimal values are copied into the
		/// *Str fields first, in the invariant culture so that every device reads them alike. Call
		/// this, not ToJson directly, or the strings sent are stale.
		/// </summary>
		public String Serialize()
		{
			MaxChaalStr = MaxChaal.ToString(CultureInfo.InvariantCulture);
			MaxPotStr = MaxPot.ToString(CultureInfo.InvariantCulture);
			ChipsOnTableStr = ChipsOnTable.ToString(CultureInfo.InvariantCulture);
			PreviousStackStr = PreviousStack.ToString(CultureInfo.InvariantCulture);
			return JsonUtility.ToJson (this);
		}

		public void DeSerialize(string Json) 
		{
			TeenPattiGame tpGame = JsonUtility.FromJson<TeenPattiGame> (Json);
			MaxBlind = tpGame.MaxBlind;
			// The decimals are read back from the strings that Serialize wrote, not from the
			// decimal fields.
			MaxChaal = Convert.ToDecimal (tpGame.MaxChaalStr, CultureInfo.InvariantCulture);
			BootAmount = tpGame.BootAmount;
			MaxPot = Convert.ToDecimal (tpGame.MaxPotStr, CultureInfo.InvariantCulture);
			ChipsOnTable = Convert.ToDecimal (tpGame.ChipsOnTableStr, CultureInfo.InvariantCulture);
			PlayerTurnPosition = tpGame.PlayerTurnPosition;
			PreviousStack = Convert.ToDecimal (tpGame.PreviousStackStr, CultureInfo.InvariantCulture);
			PreviousChaalType = tpGame.PreviousChaalType;
			CurrentTurnLevel = tpGame.CurrentTurnLevel;
			PackedPlayerPosition = tpGame.PackedPlayerPosition;
			WinnerPosition = tpGame.WinnerPosition;
			// The list from the parsed JSON replaces the current history.
			PlayersTurns = tpGame.PlayersTurns;
			DealerPos = tpGame.DealerPos;
			SideShowFrom = tpGame.SideShowFrom;
			SideShowTo = tpGame.SideShowTo;
		}

		public void SetPlayerTurnPosition(int Position)
		{
			PlayerTurnPosition = Position;
			// Every call is recorded, so each turn counts toward MaxBlindLimitCrossed.
			PlayersTurns.Add (Position);
		}

		public int GetPlayerTurnPosition()
		{
			return PlayerTurnPosition;
		}

		public decimal GetChipsOnTable()
		{
			return ChipsOnTable;
		}

		public void SetChipsOnTable(decimal Chips)
		{
			ChipsOnTable = Chips;
		}

		/// <summary>
		/// Counts turns per position and reports whether any count exceeds MaxBlind. For example,
		/// history [0,1,0,1,0] with MaxBlind 2 gives position 0 three turns, so the result is true.
		/// While MaxBlind is still -1, any recorded turn gives true, and an empty history gives
		/// false.
		/// </summary>
		public bool MaxBlindLimitCrossed()
		{
			Dictionary<int, int> turnCounts = new Dictionary<int, int>();
			for (int i = 0; i < PlayersTurns.Count; i++) 
			{
				if (turnCounts.ContainsKey (PlayersTurns [i])) {
					turnCounts [PlayersTurns [i]] = turnCounts [PlayersTurns [i]] + 1;
				} else {
					turnCounts.Add (PlayersTurns [i], 1);
				}
			}

			foreach (int key in turnCounts.Keys) 
			{
				int value = turnCounts [key];
				if (value > MaxBlind) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the next-to-last history entry, the turn before the current one. For example,
		/// [2,0,1] gives 0; fewer than two entries give -1.
		/// </summary>
		public int GetLastPlayerTurnPosition()
		{
			if (PlayersTurns.Count == 0 || PlayersTurns.Count == 1) {
				return -1;
			}
			int count = PlayersTurns.Count;
			return PlayersTurns[count - 2];
		}
	}
}
