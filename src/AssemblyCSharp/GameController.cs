/*
 * Serves as the one persistent link between game scenes and the Photon layer. Each API method
 * reads the saved player data where it needs it, packs string fields into a dictionary and hands
 * that to PhotonManager.WebRPC under a server method name; no reply is handled here. Table joins
 * turn the current GameType into a lobby name and then either join a random room or create one. A
 * failed random join comes back through RandomRoomJoinFailed and becomes a create. Photon
 * callbacks go to the scene set by AttachScene, and each forwarding callback does nothing while no
 * scene is attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using JsonData;
using AssemblyCSharp;
namespace AssemblyCSharp
{
		public class GameController : MonoBehaviour,IGameController,IPhotonCallbacks
		{
				
				/// <summary>
				/// Receives connection and room events. AttachScene sets it, DetachScene clears it,
				/// and every forwarding callback checks it for null first.
				/// </summary>
				private IBaseScene Scene = null;	// Scene terminal
				
				/// <summary>
				/// Set by the first Awake; any later copy of this component destroys its own game
				/// object.
				/// </summary>
				public static GameController Instance=null;
				private PhotonManager PhotonInstance;
				/// <summary>
				/// Table type that JoinGame(bool) turns into a lobby name. It persists between
				/// calls, so a retry after a failed random join reuses it.
				/// </summary>
				private GameType Type;
		/// <summary>
		/// Named room for private tables; while empty, a generated name is used when a room is
		/// created.
		/// </summary>
		public string RoomName;
				public GameType TypeOfGame {
						get {
								return Type;
						}
						set {
								Type = value;
						}
				}

				private void Awake ()
				{
						if (Instance == null) {
								Instance = this;
						} else if (Instance != this) {
								Destroy (this.gameObject);
						}
						// Keeps the controller, and with it Instance, alive across scene loads.
						DontDestroyOnLoad (this.gameObject);
				}

				void Start ()
				{ 
						
						// PhotonManager.Instance must exist by Start. Attaching before connecting
						// lets the connection callbacks reach this controller.
						PhotonInstance = PhotonManager.Instance;
						PhotonInstance.Attach (this);
						ConnectToServer ();
				}

				public void AttachScene (IBaseScene BaseScene)
				{
						Scene = BaseScene;
						// Registers with PhotonManager again on each scene attach, so callbacks
						// keep arriving here after scene changes.
						PhotonInstance.Attach (this);
				}

				public void DetachScene ()
				{
						Scene = null;
				}
	
				public void ConnectToServer ()
				{
						PhotonInstance.Connect2Server ();
						
				}

		#region API CALLS		

				/*  ************PLAYER LOGIN CALLS********** */
				public void GuestLogin ()
				{
						// Only the device id and platform are set on the new model. Name, IsGuest,
						// Email, Pic and FacebookId are therefore sent with whatever a fresh
						// PlayerDataModel holds.
						string DeviceId = SystemInfo.deviceUniqueIdentifier;
						// Stays empty on platforms other than Android and iPhone, such as the
						// editor.
						string PlatformName = string.Empty;
						if (Application.platform == RuntimePlatform.Android) {
								
								PlatformName = "Android";
						} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
								PlatformName = "IPhone";
						}
			 
						PlayerDataModel PlayerData = new PlayerDataModel ();
						PlayerData.UniqueDeviceIdentifier = DeviceId;
						PlayerData.PlatformName = PlatformName;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("Name", PlayerData.UserName);
						RequestHash.Add ("IsGuest", PlayerData.IsGuest);
						RequestHash.Add ("Email", PlayerData.UserEmail);
						RequestHash.Add ("Pic", PlayerData.ProfilePicUrl);
						RequestHash.Add ("DeviceId", DeviceId);
						RequestHash.Add ("DeviceType", PlatformName);
			RequestHash.Add ("FacebookId", PlayerData.FacebookID);
						RequestHash.Add ("DeviceToken", PlayerConfig.GetDeviceToken ());
			PhotonInstance.WebRPC ("CreateProfile", RequestHash);
						
				}

		public void FacebookLogin (string FacebookId, string UserName, string Email, string ProfilePic)
		{
			string DeviceId = SystemInfo.deviceUniqueIdentifier;
			string PlatformName = string.Empty;
			if (Application.platform == RuntimePlatform.Android) {
				
				PlatformName = "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				PlatformName = "IPhone";
			}
			PlayerDataModel PlayerData = new PlayerDataModel ();
			// Null or empty inputs become empty strings, so every model value placed in the
			// request is non-null; IsGuest is fixed to "0" on this path.
			PlayerData.UniqueDeviceIdentifier = string.IsNullOrEmpty(DeviceId)?string.Empty:DeviceId;
			PlayerData.PlatformName = string.IsNullOrEmpty(PlatformName)?string.Empty:PlatformName;
			PlayerData.FacebookID = string.IsNullOrEmpty(FacebookId)?string.Empty:FacebookId;
			PlayerData.UserName = string.IsNullOrEmpty(UserName)?string.Empty:UserName;
			PlayerData.UserEmail = string.IsNullOrEmpty(Email)?string.Empty:Email;
			PlayerData.ProfilePicUrl = string.IsNullOrEmpty(ProfilePic)?string.Empty:ProfilePic;
			PlayerData.IsGuest = "0";

			Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
			RequestHash.Add ("Name", PlayerData.UserName);
			RequestHash.Add ("IsGuest", PlayerData.IsGuest);
			RequestHash.Add ("Email", PlayerData.UserEmail);
			RequestHash.Add ("Pic", PlayerData.ProfilePicUrl);
			RequestHash.Add ("DeviceId", DeviceId);
			RequestHash.Add ("DeviceType", PlatformName);
			RequestHash.Add ("FacebookId", PlayerData.FacebookID);
			RequestHash.Add ("DeviceToken", PlayerConfig.GetDeviceToken ());
			PhotonInstance.WebRPC ("CreateProfile", RequestHash);
		}

				

				/*  ************Get Score CALLS********** */
				public void GetScore ()
				{
			// UserID and SessionKey come from the player data stored in PlayerConfig, which
			// OnLoginApiSuccess saves, so this call assumes a completed login.
			PlayerDataModel PlayerData=PlayerConfig.GetPlayerData();
			string UserId =PlayerData.UserID;
						string Version = Application.version;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("AppVersion", Version);
			RequestHash.Add ("SessionKey", PlayerData.SessionKey);
						PhotonInstance.WebRPC ("getscorewithsessionkeyappversion", RequestHash);
				}

				public void UpdateChips ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						// Points are sent as the fixed string "0", not as a value taken from the
						// player.
						RequestHash.Add ("Points", "0");
						PhotonInstance.WebRPC ("UpdatePoints", RequestHash);
				}

				public void UpdateHammer ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						// Hammer is always sent as the fixed string "100".
						RequestHash.Add ("Hammer", "100");
						PhotonInstance.WebRPC ("UpdateHammer", RequestHash);
				}
#region GAME_PLAY_POINT
				public void SetGameType (GameType Type)
				{
						this.Type = Type;
				}

				public void JoinGame (GameType Type)
				{
						this.Type = Type;
						// A table joined by type is no named private room, so a room made when the
						// random join fails gets a fresh name.
						this.RoomName = string.Empty;
						// Starts with a random join. If Photon reports RandomRoomJoinFailed,
						// JoinGame(true) creates a room of the same type.
						JoinGame (false);
				}
    
				public void JoinPrivateGame (GameType Type,string RoomName)
				{
						this.Type = Type;
			this.RoomName = RoomName;
						// Saves the user to Photon first, then goes straight to room creation
						// without trying a random join.
						PhotonUtils.SaveUserInPhoton ();
						JoinGame (true);
				}

#endregion
#region Buy_plan_Point
				//Buy Plan 
				public void GetBuyPlane (string Platform, string verson)
				{
						// Needs no user id: the plan list is requested by platform and current
						// version only.
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("CurrentVersion", verson);
						RequestHash.Add ("PlanFor", Platform);
						PhotonInstance.WebRPC ("getplanlist", RequestHash);
				}

				public void SendBuyPlane (string PlanId, string Receipt)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("PlanId", PlanId);
						// The receipt is forwarded unchanged, alongside the plan id and user id.
						RequestHash.Add ("Receipt", Receipt);
						
						PhotonInstance.WebRPC ("planpurchase", RequestHash);
				}
#endregion	

#region PrivateTablePoint
				//Create Private table
				public void CreatePrivateTable ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("createtable", RequestHash);
				}
				
				public void SendReferalCode (string code)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("ReferralCode", code);
						PhotonInstance.WebRPC ("redeemreferral", RequestHash);
				}

#endregion
#region InboxPoint
				public void GetInbox ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("notificationlist", RequestHash);
				}

				public void UpdateInboxStatus (string Id)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("Id", Id);
						PhotonInstance.WebRPC ("readnotification", RequestHash);
				}

				#endregion
		#region InviteFriendsPoint
				public void GetInviteData ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("invitedata", RequestHash);
				}

				#endregion
		#region FREE_ COINS_POINT
				public void GetBonusTime ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("getbonustime", RequestHash);
				}
				public void GetRedeemBonus ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("redeembonus", RequestHash);
				}
		#endregion
				#region CHAT_POINT
				public void SignUpBenefit ()
				{
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						// This call and GetChatMessage both send an empty dictionary, so the
						// server call carries no parameters.
						PhotonInstance.WebRPC ("SignUpBenefit", RequestHash);
				}

				public void GetChatMessage ()
				{
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						PhotonInstance.WebRPC ("GetChatMessage", RequestHash);
				}

				#endregion
		#region	RULE_POINT
				//Get Table Rules
				public void GetGameTableRules ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						// The request carries no fields.
						PhotonInstance.WebRPC ("getGameTableRules", RequestHash);
				}
		#endregion

		#region DEVICE_TOKEN
				public void UpdateDeviceToken (string token)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("DeviceToken",token);
						PhotonInstance.WebRPC ("updatedevicetoken", RequestHash);
				}
		#endregion
		#region Update profile picture
				public void GetGiftData ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();

						string UserId = PlayerData.UserID;

						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();

						RequestHash.Add ("UserId", UserId);

						// Same user-id-only request shape as the other profile calls, sent to
						// RedeemOffer.
						PhotonInstance.WebRPC ("RedeemOffer", RequestHash);
				}

				public void GetRangeData ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						// Sent with an empty dictionary; no user id is included.
						PhotonInstance.WebRPC ("getstageplan", RequestHash);
				}

				public void GetAvtarImage ()
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("GetAvatarImage", RequestHash);
				}
				public void UpdateUserImage (string ImgUrl)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("PicUrl", ImgUrl);
						PhotonInstance.WebRPC ("updateprofilepic", RequestHash);
				}
		#endregion

		#region User_and_common_data
				public void GetCommonData ()
				{
						string PlatformName = string.Empty;
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						if (Application.platform == RuntimePlatform.Android) {
								PlatformName = "Android";
						} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
								PlatformName = "IPhone";
						}
						Debug.Log ("Platform" + Application.platform);
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						// Only DeviceType is sent, and it is empty on platforms other than Android
						// and iPhone.
						RequestHash.Add ("DeviceType", PlatformName);
						PhotonInstance.WebRPC ("defaultuserdata", RequestHash);
				}

				public void GetUserData ()
				{
						string Version = Application.version;
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("AppVersion", Version);
						// Sends the same three fields, UserId, AppVersion and SessionKey, that
						// GetScore sends to its own server method.
						RequestHash.Add ("SessionKey", PlayerData.SessionKey);
						Debug.Log ("UserID :: " + UserId);
						Debug.Log ("verson :: " + Version);
						Debug.Log ("PlayerData.SessionKey :: " + PlayerData.SessionKey);
						PhotonInstance.WebRPC ("getuserdatanew", RequestHash);
				}

				#endregion


				#region  Video Bonus
				public void GetVideoBonus ()
				{
						Debug.Log ("Video Bonus From Server");
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						PhotonInstance.WebRPC ("redeemvideobonus", RequestHash);
				}
		#endregion
	
				#region Table_Join
				private string CustomBootAmount (string LobbyName)
				{
						// For lobby "private_table11" and a saved boot amount of "500", the result
						// is "private_table11_500".
						LobbyName = LobbyName + "_" + PlayerConfig.GetCustomBootAmount ();
						return LobbyName;
				}

				private void JoinGame (bool CreateRoom)
				{
						string BootAmount = PlayerConfig.GetCustomBootAmount ();
						// Requires saved common data with at least one adminshare entry. Only the
						// first entry's AdminShare is used, and indexing a null or empty array
						// throws.
						JsonData.JsonUtils.CommonUserDataPojo commonData = PlayerConfig.GetCommonData ();
						JsonData.JsonUtils.Adminshare[] adminShare = commonData.adminshare;
						string AdminShareValue = adminShare [0].AdminShare;
						string JoinTableName = string.Empty;
			// A GameType not listed below leaves JoinTableName empty.
			if (Type == GameType.NORMAL_TABLE) 
			{
								JoinTableName = "normal_table11";
						} else if (GameType.OPEN_TABLE == Type) 
						{
								JoinTableName = "open_table11";
						} else if (GameType.PRIVATE_TABLE == Type) 
						{
								// Private tables get the boot amount appended, so each boot amount
								// gets its own lobby name.
								JoinTableName = CustomBootAmount ("private_table11");
						} else if (GameType.JOKER_TABLE == Type)
			{
								JoinTableName = "joker_table11";
			}
			else if (GameType.MUFLIS_TABLE == Type)
			{
				JoinTableName = "muflis_table11";
			}
			
						if (CreateRoom) {
								// When Photon is not connected, neither branch sends anything and
								// no failure is reported.
								if (PhotonInstance.IsConnected ()) {
										string PlayerID = PlayerConfig.GetPlayerData ().UserID;
					// The default name is the user id, an underscore, and the local time in
					// yyyyMMddHHmmssffff form, so repeated creates by one user differ down to
					// ten-thousandths of a second.
					string RoomName=PlayerID + "_" + System.DateTime.Now.ToString ("yyyyMMddHHmmssffff");
										// The saved RoomName overrides this only for private
										// tables. JoinGame(GameType) clears RoomName, so public
										// creates always use the generated name.
										if (Type == GameType.PRIVATE_TABLE && !string.IsNullOrEmpty (this.RoomName) )
					{
												RoomName = this.RoomName;
										}
					// Boot amount and admin share come from PlayerConfig; the last three arguments
					// are passed as empty strings.
					PhotonInstance.CreateAndJoinGame (JoinTableName, RoomName, BootAmount, AdminShareValue, string.Empty, string.Empty, string.Empty);
					 
								}
						} else {
				if (PhotonInstance.IsConnected ()) {

					PhotonInstance.JoinRandomGame (JoinTableName);
					 
								}
						}
				}

				public void JoinPrivateTable (string TableNumber)
				{
						PlayerDataModel PlayerData = PlayerConfig.GetPlayerData ();
						string UserId = PlayerData.UserID;
						Dictionary<string, string> RequestHash = new Dictionary<string, string> ();
						RequestHash.Add ("UserId", UserId);
						RequestHash.Add ("TableNo", TableNumber);
						// Goes through a server WebRPC carrying the table number, not through a
						// Photon room join.
						PhotonInstance.WebRPC ("jointable", RequestHash);
				}

				#endregion
				public void ServerConnected ()
				{

				}

				/// <summary>
				/// The scene is told the server is ready only on reaching the master server;
				/// ServerConnected above does nothing.
				/// </summary>
				public void ConnectedToMaster ()
				{
						if (Scene!=null) {
								Scene.ServerConnected ();
						}
				}

				public void ServerDisconnected ()
				{
					if (Scene!=null) {
							Scene.ServerDisconnected ();
						}
				}

				public void RoomJoined ()
				{
			if (Scene!=null) {
							Scene.RoomJoinSuccess ();
				}
				}

				public void RoomCreated ()
				{

				}

				public void RandomRoomJoinFailed ()
				{
						Debug.Log ("GameContrllerRandomRoomJoinFailed");
						// Retries as a create, using the Type and RoomName still held from the
						// original join call.
						JoinGame (true);
				}

				public void RoomJoinFailed ()
				{
						if (Scene!=null) {
								Scene.RoomJoinFailure ();
						}
				}

				public void PlayerPropertiesChanged (PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties)
				{

				}

				public void RoomPropertiesChanged (ExitGames.Client.Photon.Hashtable Properties)
				{

				}

				public void PlayerConnected (PhotonPlayer Player)
				{

				}

				public void PlayerDisconnected (PhotonPlayer Player)
				{

				}

		
	public void OnLoginApiSuccess (PlayerDataModel PlayerData)
	{
		// Saves the data before notifying the scene, so the scene and later API calls can read
		// UserID and SessionKey from PlayerConfig.
		PlayerConfig.SavePlayerData (PlayerData);
		if (Scene!=null) {
				Scene.LoginSuccessfully ();
		}

	}

		#endregion

    }
}
