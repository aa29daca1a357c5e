using System;
using JsonData;

namespace AssemblyCSharp
{
	/// <summary>
	/// A player's saved profile, also sent to the table as the player property "profile". Score is
	/// the chips and Difference the part of them left off the table. A fresh instance is what a
	/// guest log-in sends: any IsGuest other than "0" asks for a guest account.
	/// </summary>
	[Serializable]
	public class PlayerDataModel
	{
		public const int CHAAL_TYPE_BLIND = 0;
		public const int CHAAL_TYPE_SEEN = 1;

		public string UserID;
		public string UserName = "Guest";
		public string UserEmail = string.Empty;
		public string ProfilePicUrl = string.Empty;
		public string FacebookID = string.Empty;
		public string IsGuest = "true";
		public string UniqueDeviceIdentifier;
		public string PlatformName;
		public string SessionKey;
		public string PlayerId;
		public string Score;
		public string Hammer;
		public string Difference;
		public string TableCoin;
		public string CoinLength;
		public string RefferalUrl;

		/// <summary>
		/// Takes the account from the CreateProfile reply; nothing is left off the table yet.
		/// </summary>
		public void SaveFromUserResponse(JsonUtils.UserPojo User)
		{
			CopyBotData(User);
			UserEmail = User.Email;
			FacebookID = User.FacebookId;
			IsGuest = User.IsGuest;
			SessionKey = User.SessionKey;
			PlayerId = User.PlayerId;
			TableCoin = User.TableCoin;
			CoinLength = User.CoinLength;
			RefferalUrl = User.RefferalUrl;
		}

		public void CopyBotData(JsonUtils.BotPojo Bot)
		{
			UserID = Bot.UserId;
			UserName = Bot.Name;
			ProfilePicUrl = Bot.ProfilePic;
			Score = Bot.Points;
			Hammer = Bot.Hammer;
			Difference = "0";
		}
	}
}
