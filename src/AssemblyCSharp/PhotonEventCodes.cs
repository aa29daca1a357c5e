/*
 * Byte codes that tag Photon custom events, so the sender and the receiver agree on what each
 * raised event means. No two constants share a value, and the codes sit in loose groups rather
 * than one sequence: 0 to 3, 9 to 23 with 13 unused, 31 and 32, 51 to 62, 99 and 199.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class PhotonEventCodes {
		//Events
		public const byte NEW_PLAYER_JOINED = 0;
		public const byte GAME_STATE = 1;
		public const byte NOTIFY_MASTER_PLAYER_JOIN = 2;

		public const byte GAME_START = 51;
		public const byte CHAAL_EVENT = 52;
		public const byte GAME_COMPLETE = 53;
		public const byte PACK_TURN_EVENT = 54; 
		public const byte USER_PACK_EVENT = 55;
		public const byte SHOW_EVENT = 56;
		public const byte SIDE_SHOW_EVENT = 57;
		public const byte SIDE_SHOW_CANCEL = 58; 
		public const byte SIDE_SHOW_ACCEPT = 59;
		public const byte HAMMER_CHAAL = 60;
		public const byte HAMMER_RESULT = 61;
		public const byte USER_BACKGROUND = 62;

		public const byte GAME_CARDS = 3;
		public const byte TABLE_RULES = 11;
		public const byte GUEST_PLAYER_START = 10;
		public const byte GUEST_PLAYER_START_NEW = 18;
		public const byte NORMAL_PLAYER_START = 9;
		public const byte TURN_EVENT = 12;
		public const byte MAX_POT_WINNER_EVENT = 14;
		public const byte PACK_EVENT = 15;
		public const byte PACK_WINNER_EVENT = 16;
		public const byte PLAYER_LEAVE = 17;
		public const byte PLAYER_STATUS_CHANGE = 19;
		public const byte PLAYER_KICK = 20;
		public const byte FOREGROUND_PLAYER = 21;
		public const byte CARD_SEEN_EVENT = 22;

		public const byte TURN_EVENT_AFTER_FOREGROUND = 23;
		public const byte BOT_CARD_SEEN = 32;
		public const byte BOT_CHAAL = 31;

		public const byte TEST_EVENT_SERVER = 99;

		/// <summary>
		/// Photon keeps event codes from 200 up for itself, so 199 is the highest value available
		/// here.
		/// </summary>
		public const byte DUMMY_EVENT = 199;
	}
}
