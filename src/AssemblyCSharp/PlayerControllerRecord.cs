/*
 * Serializable snapshot of one player's seat state: name, network id, chip and hammer counts, seat
 * positions, dealer, local and bot flags, cards and profile data.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	[Serializable]
	public class PlayerControllerRecord
	{
		public string Name = string.Empty;

		public int PhotonID = -1;

		/// <summary>
		/// Chips is stored as text starting at "0", unlike the numeric Hammers.
		/// </summary>
		public string Chips = "0";

		public long Hammers;

		public int GlobalPosition = -1;

		public int LocalPosition = -1;

		public bool IsLocalPlayer;

		public bool IsDealer;

		public decimal PreviousChaal = new decimal(-1);

		public int ChaalType;

		public int PlayerType;

		public Card[] Cards;

		public bool IsBot;

		public PlayerDataModel PlayerData;
	}
}
