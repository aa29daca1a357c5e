using JsonData;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The saved settings and data, kept in PlayerPrefs; data classes are stored as JSON. A data
	/// getter returns null, and a text getter an empty string, when nothing was saved. Sound and
	/// vibration are on (1) until the player turns them off.
	/// </summary>
	public static class PlayerConfig
	{
		private const string PLAYER_DATA = "PlayerConfig.PlayerData";
		private const string COMMON_DATA = "PlayerConfig.CommonData";
		private const string COMMON_USER_DATA = "PlayerConfig.CommonUserData";
		private const string IAP_DATA = "PlayerConfig.IAPData";
		private const string MESSAGE_DATA = "PlayerConfig.MessageData";
		private const string TABLE_DATA = "PlayerConfig.TableData";
		private const string TABLE_RULES = "PlayerConfig.TableRules";
		private const string DEVICE_TOKEN = "PlayerConfig.DeviceToken";
		private const string CUSTOM_BOOT_AMOUNT = "PlayerConfig.CustomBootAmount";
		private const string VIDEO_ADD_TIME = "PlayerConfig.VideoAddTime";
		private const string LIMIT_TIME = "PlayerConfig.LimitTime";
		private const string BOT_AVAILABILITY = "PlayerConfig.BotAvailability";
		private const string SOUND = "PlayerConfig.Sound";
		private const string VIBRATION = "PlayerConfig.Vibration";

		/// <summary>
		/// What belongs to the signed-in account; Clear removes these and keeps the device's
		/// settings and the data shared by every account.
		/// </summary>
		private static readonly string[] UserKeys = {
			PLAYER_DATA, COMMON_USER_DATA, IAP_DATA, TABLE_RULES, CUSTOM_BOOT_AMOUNT, VIDEO_ADD_TIME, LIMIT_TIME, BOT_AVAILABILITY
		};

		public static PlayerDataModel GetPlayerData()
		{
			return Load<PlayerDataModel>(PLAYER_DATA);
		}

		public static void SavePlayerData(PlayerDataModel PlayerData)
		{
			Store(PLAYER_DATA, PlayerData);
		}

		public static JsonUtils.CommonUserDataPojo GetCommonData()
		{
			return Load<JsonUtils.CommonUserDataPojo>(COMMON_DATA);
		}

		public static void SaveCommonData(JsonUtils.CommonUserDataPojo Data)
		{
			Store(COMMON_DATA, Data);
		}

		public static JsonUtils.CommonUserData GetCommonUserData()
		{
			return Load<JsonUtils.CommonUserData>(COMMON_USER_DATA);
		}

		public static void SaveCommonUserData(JsonUtils.CommonUserData Data)
		{
			Store(COMMON_USER_DATA, Data);
		}

		public static JsonUtils.IAPDataPojo GetIAPData()
		{
			return Load<JsonUtils.IAPDataPojo>(IAP_DATA);
		}

		public static void SaveIAPData(JsonUtils.IAPDataPojo Data)
		{
			Store(IAP_DATA, Data);
		}

		public static void SaveMessageData(JsonUtils.ChattingMessagemain Data)
		{
			Store(MESSAGE_DATA, Data);
		}

		public static void SaveTableData(JsonUtils.TablePotInfo Data)
		{
			Store(TABLE_DATA, Data);
		}

		/// <summary>
		/// TableRules keeps its values in properties, which JsonUtility does not see, so these two
		/// go through LitJson, as the table event that brings them is read.
		/// </summary>
		public static TableRules getTableRules()
		{
			string Json = PlayerPrefs.GetString(TABLE_RULES);
			return string.IsNullOrEmpty(Json) ? null : LitJson.JsonMapper.ToObject<TableRules>(Json);
		}

		public static void SetTableRules(TableRules Rules)
		{
			PlayerPrefs.SetString(TABLE_RULES, LitJson.JsonMapper.ToJson(Rules));
		}

		public static string GetDeviceToken()
		{
			return PlayerPrefs.GetString(DEVICE_TOKEN);
		}

		public static void SaveDeviceTone(string Token)
		{
			PlayerPrefs.SetString(DEVICE_TOKEN, Token);
		}

		public static string GetCustomBootAmount()
		{
			return PlayerPrefs.GetString(CUSTOM_BOOT_AMOUNT);
		}

		public static void SetCustomBootAmount(string BootAmount)
		{
			PlayerPrefs.SetString(CUSTOM_BOOT_AMOUNT, BootAmount);
		}

		public static string GetVideoAddTime()
		{
			return PlayerPrefs.GetString(VIDEO_ADD_TIME);
		}

		public static void SaveVideoAddTime(string Time)
		{
			PlayerPrefs.SetString(VIDEO_ADD_TIME, Time);
		}

		public static string GetLimitTime()
		{
			return PlayerPrefs.GetString(LIMIT_TIME);
		}

		public static void SaveLimitTime(string Time)
		{
			PlayerPrefs.SetString(LIMIT_TIME, Time);
		}

		public static int GetBotAvailabilioty()
		{
			return PlayerPrefs.GetInt(BOT_AVAILABILITY, 0);
		}

		public static void SaveBotAvailabilioty(int Value)
		{
			PlayerPrefs.SetInt(BOT_AVAILABILITY, Value);
		}

		public static int GetSoundata()
		{
			return PlayerPrefs.GetInt(SOUND, 1);
		}

		public static void SaveSoundData(int Value)
		{
			PlayerPrefs.SetInt(SOUND, Value);
		}

		public static int GetVibrationData()
		{
			return PlayerPrefs.GetInt(VIBRATION, 1);
		}

		public static void SaveVibrationData(int Value)
		{
			PlayerPrefs.SetInt(VIBRATION, Value);
		}

		/// <summary>
		/// Signs the account out of this device.
		/// </summary>
		public static void Clear()
		{
			foreach (string Key in UserKeys) {
				PlayerPrefs.DeleteKey(Key);
			}
		}

		private static T Load<T>(string Key) where T : class
		{
			string Json = PlayerPrefs.GetString(Key);
			return string.IsNullOrEmpty(Json) ? null : JsonUtility.FromJson<T>(Json);
		}

		private static void Store(string Key, object Data)
		{
			PlayerPrefs.SetString(Key, JsonUtility.ToJson(Data));
		}
	}
}
