/*
 * Wraps the Photon PUN client for the game: it connects to the Photon cloud, creates or joins
 * rooms in an SQL lobby, sends web RPCs and receives PUN's callbacks. One instance persists across
 * scene loads, and a single attached IPhotonCallbacks listener is handed the connection, room and
 * player events. Web RPC replies arrive as one string in OnWebRpcResponse. That method picks a
 * branch by keyword, parses the JSON with JsonUtility and then stores it through PlayerConfig,
 * updates room properties, drives scene UI or posts a named notification. The usual order is
 * Connect2Server, then CreateAndJoinGame or JoinRandomGame once the master connection is reported.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon;
using System;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine.Analytics;
using JsonData;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
    /// <summary>
    /// As a PunBehaviour, PUN calls the overridden On… methods below on this component; most only
    /// log, and a few pass the event on to the attached listener.
    /// </summary>
    public class PhotonManager : PunBehaviour {
        /// <summary>
        /// Notification names that other scripts subscribe to through NotificationExtensions; the
        /// strings must match on both sides exactly.
        /// </summary>
        public const string BOT_DATA_RECEIVED = "PhotonManager:Bot_data_received";
        public const string SCORE_RECEIVED = "PhotonManager:ScoreReceived";
        public const string INFO_DATA_RECEIVED = "PhotonManager.InfoDataReceived";
        /// <summary>
        /// Static singleton set by the first Awake; other scripts reach the connection through it.
        /// </summary>
        public static PhotonManager Instance = null;
        /// <summary>
        /// The one listener that receives forwarded events; null means events are only logged.
        /// Every forwarding method checks it before calling.
        /// </summary>
        private IPhotonCallbacks PhotonCallbacks;
        public PhotonManager()
        {
        }

        /// <summary>
        /// Keeps one instance alive: the first copy claims Instance, and any later copy, such as
        /// one in a scene loaded again, destroys its own GameObject.
        /// </summary>
        void Awake()
        {
            if(Instance == null)
            {
                Instance = this;
            }
            else if(Instance != this)
            {
                Destroy(this.gameObject);
            }

            // Moves the object out of scene lifetime so the Photon callbacks keep arriving after
            // scene changes.
            DontDestroyOnLoad(this.gameObject);
        }
        /// <summary>
        /// Replaces any earlier listener rather than adding to it, so only the most recent caller
        /// of Attach hears events.
        /// </summary>
        public void Attach(IPhotonCallbacks Callbacks)
        {
            PhotonCallbacks = Callbacks;
        }

        /// <summary>
        /// After this the forwarding callbacks do nothing beyond logging until Attach is called
        /// again.
        /// </summary>
        public void Detach()
        {
            PhotonCallbacks = null;
        }

        /// <summary>
        /// Returns PUN's result for starting the connection, which only says whether the attempt
        /// could begin; success is reported later through OnConnectedToMaster.
        /// </summary>
        public bool Connect2Server()
        {
            // With the automatic lobby join off, the client stays on the master server after
            // connecting, and the lobby is named per request by the TypedLobby passed to the room
            // calls.
            PhotonNetwork.autoJoinLobby = false;
            // The string is PUN's game version; clients connecting with a different version string
            // are kept apart from these rooms.
            var result = PhotonNetwork.ConnectUsingSettings("v2");
            return result;
        }

        /// <summary>
        /// Sends the profile fields as a web RPC; the reply comes back through the CreateProfile
        /// branch of OnWebRpcResponse.
        /// </summary>
        public void registerUser(Dictionary<string,string> profile)
        {
            PhotonNetwork.WebRpc("CreateProfile", profile);
            
        }

        public bool IsMaster()
        {
            return PhotonNetwork.isMasterClient;
            
        }

        /// <summary>
        /// Joins the room called RoomName in the given SQL lobby, or creates it with the table
        /// settings as room properties if it does not exist. The optional amounts are stored as
        /// given, so empty strings are stored when they are omitted.
        /// </summary>
        public bool CreateAndJoinGame(string LobbyName, string RoomName, String BootAmount = "", String AdminShare = "", String MaxBlind = "", String MaxChaal = "", String MaxPot = "")
        {
            Debug.Log("enter in methode CreateAndJoinGame :: " + DateTime.Now);
            // An SQL lobby is used so JoinRandomGame can filter rooms with a query on the
            // lobby-visible property C0.
            var expectedLobby = new TypedLobby(LobbyName, LobbyType.SqlLobby);
            var roomOptions = new RoomOptions();
            // Asks the server to run the named room plugin for this room.
            roomOptions.Plugins = new string[] { "LatestTeenPatti" };
            // Must agree with the 7 expected players passed in JoinRandomGame, or random joins
            // would not match these rooms.
            roomOptions.MaxPlayers = 7;

            // Only properties listed here are visible to lobby queries, so C0 is exposed for the
            // SQL filter while the other properties stay room-only.
            roomOptions.CustomRoomPropertiesForLobby = new[] { "C0" };

            ExitGames.Client.Photon.Hashtable customRoomProperties = new ExitGames.Client.Photon.Hashtable();
            customRoomProperties.Add("room_name", RoomName);
            customRoomProperties.Add("game_name", "1");

            customRoomProperties.Add("admin_share", AdminShare);
            customRoomProperties.Add("boot_amount", BootAmount);
            customRoomProperties.Add("max_blind", MaxBlind);
            customRoomProperties.Add("max_chaal", MaxChaal);
            customRoomProperties.Add("max_pot", MaxPot);

            var me = PlayerConfig.GetPlayerData();
            var myPoint = Convert.ToDecimal(me.Score);

            // C0 is set to 1, the same value JoinRandomGame filters on; changing one without the
            // other stops random joins finding created rooms.
            customRoomProperties.Add("C0", 1);


            roomOptions.CustomRoomProperties = customRoomProperties;
            Debug.Log("CreateAndJoinGame request for room  :: " + DateTime.Now);
            // Returns whether the request was sent; the outcome arrives as OnJoinedRoom or
            // OnPhotonJoinRoomFailed.
            var result = PhotonNetwork.JoinOrCreateRoom(RoomName, roomOptions, expectedLobby);
            return result;


        }

        /// <summary>
        /// Asks the server for any open room in the named SQL lobby that has 7 max players and C0
        /// equal to 1. FillRoom prefers the fullest match, and failure arrives in
        /// OnPhotonRandomJoinFailed.
        /// </summary>
        public bool JoinRandomGame(string LobbyName)
        {
            Debug.Log("enter in methode JoinRandomGame :: " + DateTime.Now);
            var expectedLobby = new TypedLobby(LobbyName, LobbyType.SqlLobby);

            var me = PlayerConfig.GetPlayerData();
            var myPoint = Convert.ToDecimal(me.Score);
            int c0Value = 1;

            // With c0Value 1 the filter reads "C0 = 1", the SQL expression the lobby evaluates
            // against each room's C0 property.
            string sqlLobbyFilter = "C0 = " + c0Value;

            Debug.Log("JoinRandomGame request for room  :: " + DateTime.Now);
            var result = PhotonNetwork.JoinRandomRoom(null, 7, MatchmakingMode.FillRoom, expectedLobby, sqlLobbyFilter, null);
            return result;


        }

        /// <summary>
        /// General web RPC sender; each reply is routed by the keyword search in OnWebRpcResponse.
        /// </summary>
        public void WebRPC(string RPCName, Dictionary<string, string> data)
        {
            PhotonNetwork.WebRpc(RPCName, data);
        }

        public bool IsConnected()
        {
            return PhotonNetwork.connected;
        }

        #region CALLBACKS
        // Below are the methods invoked by PUN that are forwarded

        //===================>>>>>>>>>CONNECTION_CALLBACKS<<<<<<<<<<<<=====================

        public override void OnConnectedToPhoton()
        {
            // Forwarding callbacks like this one pass the event on only when a listener is
            // attached.
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.ServerConnected();
            }
        }

        public override void OnConnectedToMaster()
        {
            Debug.Log("OnConnectedToMaster");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.ConnectedToMaster();
            }

        }
        public override void OnConnectionFail(DisconnectCause cause)
        {
            Debug.Log("PhotonManagerOnConnectionFail");

        }
        public override void OnCreatedRoom()
        {
            Debug.Log("PhotonManagerOnCreatedRoom");

        }
        public override void OnJoinedRoom()
        {
            Debug.Log("PhotonManagerOnJoinedRoom");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.RoomJoined();
            }

        }

        public override void OnCustomAuthenticationFailed(string debugMessage)
        {
            Debug.Log("PhotonManagerOnCustomAuthenticationFailed");
            

        }

        public override void OnCustomAuthenticationResponse(Dictionary<string, object> data)
        {
            Debug.Log("PhotonManagerOnCustomAuthenticationResponse");
           

        }

        public override void OnDisconnectedFromPhoton()
        {

            Debug.Log("PhotonManagerOnDisconnectedFromPhoton");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.ServerDisconnected();
            }


        }

        public override void OnJoinedLobby()
        {
            Debug.Log("PhotonManagerOnJoinedLobby");
            

        }

        public override void OnLeftLobby()
        {
            Debug.Log("PhotonManagerOnLeftLobby");
            

        }

        public override void OnLeftRoom()
        {
            Debug.Log("PhotonManagerOnLeftRoom");
            

        }

        public override void OnLobbyStatisticsUpdate()
        {
            Debug.Log("PhotonManagerOnLobbyStatisticsUpdate");
            

        }

        //===================>>>>>>>>>CLIENT_CALLBACKS<<<<<<<<<<<<=====================

        public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
        {
           
            Debug.Log("PhotonManagerOnPhotonCreateRoomFailed");
            

        }

        public override void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
        {
            
            foreach (string key in PhotonNetwork.room.customProperties.Keys)
            {
                var value = PhotonNetwork.room.customProperties[key];
            }

            
            // Only the changed keys reach the listener, not the full room property table.
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.RoomPropertiesChanged(propertiesThatChanged);
            }
        }

        /// <summary>
        /// Forwards the failed join to the listener after logging.
        /// </summary>
        public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
        {
           
            Debug.Log("PhotonManagerOnPhotonJoinRoomFailed");

            if (PhotonCallbacks != null)
            {
                // No room is joined after a failed join; GetTurn then answers 0, so the listener
                // is still told.
                var turn = PhotonNetwork.room.GetTurn();

                PhotonCallbacks.RoomJoinFailed();
            }
        }

        public override void OnPhotonMaxCccuReached()
        {
            Debug.Log("PhotonManagerOnPhotonMaxCccuReached");
           

        }

        public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
        {
            Debug.Log("PhotonManagerOnPhotonPlayerConnected");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.PlayerConnected(newPlayer);
            }

        }

        public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            Debug.Log("PhotonManagerOnPhotonPlayerDisconnected");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.PlayerDisconnected(otherPlayer);
            }

        }

        public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
        {


            // PUN packs the player at index 0 and the changed properties at index 1; the as-casts
            // give null for an element of another type rather than throwing.
            var photonPlayer = playerAndUpdatedProps[0] as PhotonPlayer;
            var hashtable = playerAndUpdatedProps[1] as ExitGames.Client.Photon.Hashtable;

            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.PlayerPropertiesChanged(photonPlayer, hashtable);
            }

        }

        /// <summary>
        /// Forwards the failed random join to the listener, which can then create a room instead.
        /// </summary>
        public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
            Debug.Log("PhotonManagerOnPhotonRandomJoinFailed");
            if (PhotonCallbacks != null)
            {
                PhotonCallbacks.RandomRoomJoinFailed();
            }

        }

        public override void OnUpdatedFriendList()
        {
           
            Debug.Log("PhotonManagerOnUpdatedFriendList");

        }

        //===================>>>>>>>>>SERVER_CALLBACKS_ONLY_IF_SETTINGS<<<<<<<<<<<<=====================

        public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
        {
            Debug.Log("PhotonManagerOnMasterClientSwitched");

        }

        public override void OnOwnershipRequest(object[] viewAndPlayer)
        {
            Debug.Log("PhotonManagerOnOwnershipRequest");
            

        }

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            Debug.Log("PhotonManagerOnPhotonInstantiate");
            

        }

        public override void OnReceivedRoomListUpdate()
        {
            Debug.Log("PhotonManagerOnReceivedRoomListUpdate");
            
        }

        /// <summary>
        /// Handles every web RPC reply. The first branch whose keyword is found anywhere in the
        /// reply text wins, so the order of the checks decides routing when a reply holds more than
        /// one keyword. Some checks are case-insensitive through ToLower and others are exact.
        /// </summary>
        public override void OnWebRpcResponse(OperationResponse response)
        {
            
            // Reads parameter key 0 of the response as a string; the branches below assume it
            // holds the RPC's JSON reply text.
            var responseString = (string)response.Parameters[0];
            Debug.Log("Rpc respons :: " + responseString);

            // A reply already playing elsewhere is posted as Alreadylogin; otherwise the user data
            // is copied into a PlayerDataModel and handed to the listener as a successful login.
            if (responseString.Contains("CreateProfile"))
            {
                var lenght = responseString.Length;
                
                // Removes the first and last character of the reply. For example, a 9-character
                // reply "{"a":1}" wrapped in quotes becomes the 7 characters {"a":1}, which
                // JsonUtility can parse. A reply shorter than 2 characters makes Substring throw.
                responseString = responseString.Substring(1, lenght - 2);

                var res = JsonUtility.FromJson<JsonUtils.UserPojo>(responseString);
                if (res.AlreadyPlaying)
                {
                    NotificationExtensions.PostNotification(this, "Alreadylogin", res);
                }
                else
                {
                    var data = new PlayerDataModel();
                    data.SaveFromUserResponse(res);

                    if (PhotonCallbacks != null)
                    {
                        PhotonCallbacks.OnLoginApiSuccess(data);
                    }
                }

            }
            else if (responseString.Contains("UpdatePoints"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);
            }
            else if (responseString.ToLower().Contains("getscorewithsessionkeyappversion".ToLower()))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);
            }
            else if (responseString.Contains("UpdateHammer"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
            }

            else if (responseString.ToLower().Contains("StartGame".ToLower()))
            {
                Debug.Log("Game Started api hit");
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.StartGamePojo>(responseString);
                string gameId = data.GameId;
                // Takes the room's current custom properties, sets or adds game_id and writes the
                // table back, so every client in the room learns the server's game id. This needs
                // the client to be inside a room.
                ExitGames.Client.Photon.Hashtable newHashTable = PhotonNetwork.room.customProperties;

                if (newHashTable.ContainsKey("game_id"))
                {
                    newHashTable["game_id"] = gameId;
                }
                else
                {
                    newHashTable.Add("game_id", gameId);
                }

                // The property change returns to clients through
                // OnPhotonCustomRoomPropertiesChanged, which passes it on to the listener.
                PhotonNetwork.room.SetCustomProperties(newHashTable);
            }
            else if (responseString.Contains("GameChalnew".ToLower()))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);

                if (!string.IsNullOrEmpty(data.ValidChal) && data.ValidChal.Equals("invalid"))
                {
                    NotificationExtensions.PostNotification(this, "ExitToSeen");
                }
            }
            else if (responseString.Contains("GameHammer"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);
            }
            else if (responseString.Contains("gamewinnernew"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);
            }
            else if (responseString.ToLower().Contains("GetBot".ToLower()))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.BotPojo>(responseString);
                var bot = new PlayerDataModel();
                bot.CopyBotData(data);
                NotificationExtensions.PostNotification(this, BOT_DATA_RECEIVED, bot);
            }
            else if (responseString.Contains("getplanlist"))
            {
                var lenght = responseString.Length;
                // Unlike most branches, the reply is parsed without stripping its outer
                // characters, and the same parsed list is posted under two notification names.
                var data = JsonUtility.FromJson<JsonUtils.PlanPurchagePojo>(responseString);
                NotificationExtensions.PostNotification(this, "GetBuyList", data);
                NotificationExtensions.PostNotification(this, "IAPPlanList", data);
            }
            else if (responseString.Contains("planpurchase"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.GetScorePojo>(responseString);
                NotificationExtensions.PostNotification(this, "UpdateUserData", data);
                NotificationExtensions.PostNotification(this, "UpdateUserData", data);
                // Stores a newly created IAPDataPojo through PlayerConfig; no field of it comes
                // from the reply.
                var model = new JsonUtils.IAPDataPojo();

                PlayerConfig.SaveIAPData(model);
            }
            else if (responseString.Contains("createtable"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.CreatePrivateTable>(responseString);
                NotificationExtensions.PostNotification(this, "PrivateTableData", data);
            }
            else if (responseString.Contains("jointable"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.CreatePrivateTable>(responseString);
                // Exists is compared as text, so only the exact lowercase string "true" counts as
                // a found table; anything else posts the invalid-code notification.
                if (data.Exists.Equals("true"))
                {
                    NotificationExtensions.PostNotification(this, "PrivateTableData", data);
                }
                else
                {
                    NotificationExtensions.PostNotification(this, "PrivateTablePopupScript.CodeInvalid");
                }

            }
            else if (responseString.Contains("redeemreferral"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.RefrralCodeData>(responseString);
                NotificationExtensions.PostNotification(this, "EnterCodeTableResponse", data);
            }
            else if (responseString.Contains("notificationlist"))
            {
                var lenght = responseString.Length;

                // JsonUtility cannot parse a top-level array, so the array is wrapped in an object
                // with an Items field. For example, [{"x":1}] becomes {"Items":[{"x":1}]} and is
                // read by JsonHelper.
                responseString = "{\"Items\":" + responseString + "}";
                var data = JsonUtils.JsonHelper.FromJson<JsonUtils.InboxData>(responseString);
                NotificationExtensions.PostNotification(this, "GetNotificationList", data);
            }
            else if (responseString.Contains("readnotification"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.RefrralCodeData>(responseString);
                NotificationExtensions.PostNotification(this, "ReciveInboxResponse", data);
            }
            else if (responseString.Contains("invitedata"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.InviteData>(responseString);
                NotificationExtensions.PostNotification(this, "InviteData", data);
            }
            else if (responseString.Contains("getbonustime"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.BonusData>(responseString);
                NotificationExtensions.PostNotification(this, "GetBonusTime", data);
            }
            else if (responseString.Contains("redeembonus"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.BonusData>(responseString);
                NotificationExtensions.PostNotification(this, "RedeemBonus", data);
            }
            else if (responseString.Contains("SignUpBenefit"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.SignUpBenefit>(responseString);
                NotificationExtensions.PostNotification(this, "SignUpBenefit", data);
            }
            else if (responseString.Contains("GetChatMessage"))
            {
                var lenght = responseString.Length;

                responseString = "{\"Items\":" + responseString + "}";
                // Same Items wrapping as above, here parsed directly by JsonUtility into a type
                // holding the array, then saved rather than posted.
                var data = JsonUtility.FromJson<JsonUtils.ChattingMessagemain>(responseString);
                PlayerConfig.SaveMessageData(data);
            }
            else if (responseString.Contains("getGameTableRules"))
            {
                var lenght = responseString.Length;

                responseString = "{\"Items\":" + responseString + "}";
                var data = JsonUtility.FromJson<JsonUtils.TablePotInfo>(responseString);
                // The table rules are saved first so that listeners to INFO_DATA_RECEIVED read the
                // new data from PlayerConfig.
                PlayerConfig.SaveTableData(data);
                NotificationExtensions.PostNotification(this, INFO_DATA_RECEIVED);
            }
            else if (responseString.Contains("updatedevicetoken"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.UpdateDeviceToken>(responseString);
            }
            else if (responseString.Contains("RedeemOffer"))
            {
                var lenght = responseString.Length;
                responseString = responseString.Substring(1, lenght - 2);
                var gift = JsonUtility.FromJson<JsonUtils.GiftPojo>(responseString);
                NotificationExtensions.PostNotification(this, "OfferData", gift);
            }
            else if (responseString.Contains("getstageplan"))
            {
                var lenght = responseString.Length;
                responseString = responseString.Substring(1, lenght - 2);
                var gift = JsonUtility.FromJson<JsonUtils.GiftPojo>(responseString);
                NotificationExtensions.PostNotification(this, "OfferData", gift);
            }
            else if (responseString.Contains("GetAvatarImage"))
            {
                var lenght = responseString.Length;
                responseString = "{\"Items\":" + responseString + "}";
                var data = JsonUtility.FromJson<JsonUtils.AvtarData>(responseString);
                NotificationExtensions.PostNotification(this, "GetAvtarList", data);
            }
            else if (responseString.Contains("updateprofilepic"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.AvtarPojo>(responseString);
                NotificationExtensions.PostNotification(this, "UpdateImageProfilePic", data);
            }
            else if (responseString.Contains("defaultuserdata"))
            {
                var lenght = responseString.Length;

                // Parsed without stripping, then saved through PlayerConfig with no notification.
                var data = JsonUtility.FromJson<JsonUtils.CommonUserDataPojo>(responseString);
                PlayerConfig.SaveCommonData(data);
            }
            else if (responseString.Contains("getuserdatanew"))
            {
                var lenght = responseString.Length;

                // The first PlayTime entry sets which game buttons the choose-game scene enables
                // before the data is saved and SCORE_RECEIVED is posted. An empty PlayTime array
                // makes the index throw, and the call needs ChooseGameSceneScript.Instance to
                // exist.
                var data = JsonUtility.FromJson<JsonUtils.CommonUserData>(responseString);
                var obj = data.PlayTime[0];
                ChooseGameSceneScript.Instance.EnableDisableGameSceneButtons(obj.GameTime, obj.Msg);
                PlayerConfig.SaveCommonUserData(data);
                NotificationExtensions.PostNotification(this, SCORE_RECEIVED);
            }
            else if (responseString.Contains("redeemvideobonus"))
            {
                var lenght = responseString.Length;

                responseString = responseString.Substring(1, lenght - 2);
                var data = JsonUtility.FromJson<JsonUtils.BonusData>(responseString);
                NotificationExtensions.PostNotification(this, "VideoBonus", data);
            }
            else if (responseString.Contains("withdrawalrequest"))
            {
                Debug.Log("Withdraw Response");
                var lenght = responseString.Length;

                var data = JsonUtility.FromJson<JsonUtils.WithdrawPojo>(responseString);
                Debug.Log("COINS "+data.Coins);
                Debug.Log("USER_ID " + data.UserId);
                Debug.Log("MESSAGE " + data.Msg);
                Debug.Log("METHOD " + data.Method);
                // The PlayerPrefs value names the screen that sent the withdrawal, and only that
                // screen's popup is shown and its inputs cleared; any other value leaves both
                // screens unchanged.
                if (PlayerPrefs.GetString("WITHDRAW_FROM_SCRIPT") == "ChooseGameSceneScript")
                {
                    ChooseGameSceneScript.Instance.InfoPopup.SetActive(true);
                    ChooseGameSceneScript.Instance.MsgText.text = "Withdraw Request Submitted Successfully ! We will get back to you soon.";
                    ChooseGameSceneScript.Instance.InputFieldAmount.text = string.Empty;
                    ChooseGameSceneScript.Instance.InputFieldPaytmNo.text = string.Empty;
                }
                else if (PlayerPrefs.GetString("WITHDRAW_FROM_SCRIPT") == "TableController")
                {
                    TableController.Instance.InfoPopup.SetActive(true);
                    TableController.Instance.MsgText.text = "Withdraw Request Submitted Successfully ! We will get back to you soon.";
                    TableController.Instance.InputFieldAmount.text = string.Empty;
                    TableController.Instance.InputFieldPaytmNo.text = string.Empty;
                }
            }
        }


        #endregion
    }
}
