/*
 * Names of remote calls, gathered as string constants. The values follow no single casing style
 * and often differ from the constant names, for example GET_SCORE, GAME_CHAAL, GET_PLANE,
 * GET_GIFT_DATA and GET_PANGEE_PLAN, so search by value when tracing a call. Changing a value
 * changes the call name sent by every user of that constant.
 */
using UnityEngine;

namespace AssemblyCSharp{
	public class WebRpcConstants {
		public const string CREATE_PROFILE = "CreateProfile"; 
		public const string UPDATE_POINTS = "UpdatePoints";
		public const string UPDATE_HAMMER = "UpdateHammer";
		public const string GET_SCORE = "getscorewithsessionkeyappversion";
		public const string START_GAME = "StartGame";
		/// <summary>
		/// The GAME_CHAAL, GAME_WINNER, GAME_CARDS and GET_USER_DATA values end in "new", while
		/// their constant names do not.
		/// </summary>
		public const string GAME_CHAAL = "GameChalnew"; 
		public const string GAME_HAMMER = "GameHammer";
		public const string GAME_WINNER = "gamewinnernew";
		public const string GET_BOT = "GetBot";
		public const string GET_PLANE = "getplanlist";
		public const string SEND_PLANE = "planpurchase";
		public const string CREATE_PRIVATE_TABLE = "createtable";
		public const string JOIN_PRIVATE_TABLE ="jointable";
		public const string SEND_REFRRAL_CODE="redeemreferral";
		public const string GET_INBOX_LIST="notificationlist";
		public const string UPDATE_INBOX_STATUS="readnotification";
		public const string INVITE_DATA = "invitedata";
		public const string GET_BONUS_TIME = "getbonustime";
		public const string GET_REDEEM_BONUS = "redeembonus";
		public const string GET_SIGNUP_BENEFIT ="SignUpBenefit";
		public const string GET_CHAT_MESSAGET="GetChatMessage";
		public const string GAME_CARDS = "gamecardsnew";
		public const string GAME_TABLE_RULES="getGameTableRules";
		public const string UPDATE_DEVICE_TOKEN = "updatedevicetoken";
		public const string GET_GIFT_DATA = "RedeemOffer";
		public const string GET_PANGEE_PLAN = "getstageplan";
		public const string GET_AVTAR_IMAGE = "GetAvatarImage";
		public const string UPDATE_USER_IMAGE = "updateprofilepic";
		public const string DEFAULT_USER_DATA = "defaultuserdata";
		public const string GET_USER_DATA = "getuserdatanew";
		public const string GET_VIDEO_BONUS = "redeemvideobonus";
		public const string WITHDRAW = "withdrawalrequest";
	}}
