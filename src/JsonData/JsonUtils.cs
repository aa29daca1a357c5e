using System;
using UnityEngine;

namespace JsonData
{
	/// <summary>
	/// The data classes that the server's web RPC replies are parsed into with JsonUtility, so each
	/// is [Serializable] with public fields named as in the reply. Values are strings unless a
	/// caller needs another type.
	/// </summary>
	public static class JsonUtils
	{
		/// <summary>
		/// Reads a JSON array that the caller has wrapped as {"Items": [...]}, since JsonUtility
		/// cannot read a top-level array.
		/// </summary>
		public static class JsonHelper
		{
			public static T[] FromJson<T>(string json)
			{
				return JsonUtility.FromJson<Wrapper<T>>(json).Items;
			}

			[Serializable]
			private class Wrapper<T>
			{
				public T[] Items;
			}
		}

		/// <summary>
		/// The profile fields of a seat that the server fills itself.
		/// </summary>
		[Serializable]
		public class BotPojo
		{
			public string UserId;
			public string Name;
			public string ProfilePic;
			public string Points;
			public string Hammer;
		}

		/// <summary>
		/// The CreateProfile reply: the bot's profile fields plus the account's own. IsGuest is
		/// "true" for a guest account; AlreadyPlaying is set when the account is in use elsewhere.
		/// </summary>
		[Serializable]
		public class UserPojo : BotPojo
		{
			public bool AlreadyPlaying;
			public string LogoutMsg;
			public string Method;
			public string Email;
			public string FacebookId;
			public string IsGuest;
			public string SessionKey;
			public string PlayerId;
			public string TableCoin;
			public string CoinLength;
			public string RefferalUrl;
		}

		[Serializable]
		public class GetScorePojo
		{
			public string ValidChal;
			public string Points;
			public string Hammer;
			public string Name;
			public string PlayerId;
			public string TableCoin;
			public string CoinLength;
			public string IsActive;
			public string StatusMessage;
			public string IsSessionKey;
			public string SessionError;
		}

		[Serializable]
		public class StartGamePojo
		{
			public string GameId;
		}

		[Serializable]
		public class PlanPurchagePojo
		{
			public GetBuyPlan[] NormalPlan;
			public VipClubPojo[] VipPlan;
		}

		[Serializable]
		public class GetBuyPlan
		{
			public string PlanId;
			public string StoreKey;
			public string TotalCoins;
			public string TotalHammer;
			public string PlanPrice;
			public string Extra;
		}

		[Serializable]
		public class VipClubPojo
		{
			public PlanDetail[] PlanDetail;
			public string CoinLimit;
			public string ContactNo;
		}

		[Serializable]
		public class PlanDetail
		{
			public string Amt;
		}

		/// <summary>
		/// A purchase the store confirmed, kept until the server has credited it.
		/// </summary>
		[Serializable]
		public class IAPDataPojo
		{
			public string PlanId;
			public string ReceptDetail;
		}

		[Serializable]
		public class CreatePrivateTable
		{
			public string Exists;
			public string TableName;
		}

		[Serializable]
		public class RefrralCodeData
		{
			public string Status;
			public string OfferCoins;
			public string OfferHammer;
			public string TotalCoins;
			public string TotalHammer;
		}

		[Serializable]
		public class InboxData
		{
			public string Id;
			public string Msg;
		}

		[Serializable]
		public class InviteData
		{
			public string InviteeCoins;
			public string InviteeHammer;
			public string InvitorCoins;
			public string RefferCode;
		}

		/// <summary>
		/// CurrentDate and UpComingRedeemOn are dates as "yyyy-MM-dd HH:mm:ss".
		/// </summary>
		[Serializable]
		public class BonusData
		{
			public string CurrentDate;
			public string UpComingRedeemOn;
			public string BonusCoins;
			public string BonusHammer;
			public string TotalCoins;
			public string TotalHammer;
		}

		[Serializable]
		public class SignUpBenefit
		{
			public string FacebookPoint;
			public string MaxCoinLength;
			public string CurrentVersion;
		}

		[Serializable]
		public class ChattingMessagemain
		{
			public ChattingMessage[] Items;
		}

		[Serializable]
		public class ChattingMessage
		{
			public string Message;
		}

		[Serializable]
		public class TablePotInfo
		{
			public TableInfo[] Items;
		}

		/// <summary>
		/// One table's limits; "-1" means no limit.
		/// </summary>
		[Serializable]
		public class TableInfo
		{
			public string BootAmount;
			public string MaxBlind;
			public string MaxChaal;
			public string MaxPot;
		}

		[Serializable]
		public class UpdateDeviceToken
		{
		}

		[Serializable]
		public class GiftPojo
		{
			public string OfferCoins;
			public string OfferHammer;
			public string TotalCoins;
			public string TotalHammer;
			public string OfferMessage;
		}

		[Serializable]
		public class AvtarData
		{
			public AvtarPojo[] Items;
		}

		[Serializable]
		public class AvtarPojo
		{
			public string Image;
		}

		/// <summary>
		/// The defaultuserdata reply: settings shared by every account.
		/// </summary>
		[Serializable]
		public class CommonUserDataPojo
		{
			public Adminshare[] adminshare;
			public SignUpBenefit[] signupbenefit;
			public TableInfo[] tablerules;
			public Bootsetting[] bootsetting;
		}

		[Serializable]
		public class Adminshare
		{
			public string AdminShare;
		}

		[Serializable]
		public class Bootsetting
		{
			public string MinBoot;
			public string MaxBoot;
			public string Differance;
		}

		/// <summary>
		/// The getuserdatanew reply: the signed-in account's balance, offers and bonus times.
		/// </summary>
		[Serializable]
		public class CommonUserData
		{
			public PlayTime[] PlayTime;
			public AvtarPojo[] AvatarImage;
			public GiftPojo[] redeemoffer;
			public BonusData[] bonustime;
			public GetScorePojo[] Score;
			public InviteData[] invitedate;
		}

		/// <summary>
		/// GameTime 1 means the tables are open; otherwise Msg says why not.
		/// </summary>
		[Serializable]
		public class PlayTime
		{
			public int GameTime;
			public string Msg;
		}

		[Serializable]
		public class WithdrawPojo
		{
			public string Coins;
			public string UserId;
			public string Msg;
			public string Method;
		}

		/// <summary>
		/// Built by the client, not parsed: the coins and hammers a bonus adds and the new totals.
		/// </summary>
		[Serializable]
		public class CommonBonusPojo
		{
			public string BonusCoins;
			public string BonusHammer;
			public string TotalCoins;
			public string TotalHammer;
		}
	}
}
