/*
 * String keys for player, game and account values; the values are the exact key strings, not the
 * constant names, so KEY_DEALER is "GameDealer", PLAN_FORE is "PlanFor" and KEY_SESSION is
 * "SessionKey". Changing a value changes the key that every user of that constant reads and
 * writes, while renaming a constant does not.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class PlayerConstants {
		/// <summary>
		/// Game and per-player state keys.
		/// </summary>
		public const string KEY_PLAYER_CARD = "PlayerCard";
		public const string KEY_DEALER = "GameDealer";

		public const string KEY_GAME_STATE = "GameState";
		public const string KEY_PLAYER_STATE = "PlayerState";

		/// <summary>
		/// Profile and account fields, each named after the key string it holds.
		/// </summary>
		public const string KEY_UserId = "UserId";
		public const string KEY_Name = "Name";
		public const string KEY_Points = "Points";
		public const string KEY_Pic = "Pic";
		public const string KEY_Hammer = "Hammer";    
		public const string KEY_DeviceId = "DeviceId";
		public const string KEY_IsGuest = "IsGuest";
		public const string KEY_Email = "Email";
		public const string KEY_CreateDate = "CreateDate";
		public const string KEY_DeviceType = "DeviceType";
		public const string KEY_Level = "Level";
		public const string KEY_FacebookId = "FacebookId";
		public const string KEY_PlayerId = "PlayerId";
		public const string KEY_FacebookToken = "FacebookToken";
		public const string KEY_IsSound = "IsSound";
		public const string KEY_IsVibrate = "IsVibrate";
		public const string KEY_PlanId = "PlanId";
		public const string KEY_TableNo = "TableNo";
		public const string KEY_DeviceToken = "DeviceToken";
		public const string KEY_ReferralCode = "ReferralCode";
		public const string KEY_Id = "Id";

		/// <summary>
		/// Purchase, version and plan keys; CURRENT_VERSION and PLAN_FORE lack the KEY_ prefix.
		/// </summary>
		public const string KEY_RECEIPT = "Receipt";
		public const string CURRENT_VERSION = "CurrentVersion";
		public const string KEY_APP_VERSION = "AppVersion";
		public const string PLAN_FORE = "PlanFor";

		public const string KEY_SESSION = "SessionKey";
		public const string KEY_PIC_URL = "PicUrl";
		public const string KEY_TableCoin = "TableCoin";
		public const string KEY_CoinLength = "CoinLength";
	 
	}
}
