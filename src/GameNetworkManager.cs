/*
 * Wraps Photon networking for the game: connecting, registering a profile through a web RPC,
 * joining or creating rooms in SQL-typed lobbies, and passing Photon callbacks and custom events
 * on to three static delegate interfaces. setDelegate has to run before connecting or joining,
 * because the callbacks that report results call the delegate fields directly and the event
 * handler is attached only there. Connection and join outcomes go to the connection delegate, web
 * RPC replies go to the API delegate, and raised events and player departures go to the game event
 * delegate. Most of the overridden callbacks only call their base implementation.
 */
using Photon;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using ExitGames.Client.Photon;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using System;




public class GameNetworkManager : Photon.PunBehaviour
{	
    /// <summary>
    /// Static so that the static OnEventRaised handler can reach the same delegates that the
    /// instance callbacks use.
    /// </summary>
    static IGameEvent gameEventDelegate;
    static IApiResult apiDelegate;
    static IServerConnectionResult connectionDelegate;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static bool isConnectedToServer()
    {
        if (PhotonNetwork.connected)
            return true;
        else
        {
            return false;
        }
    }

    static PhotonNetwork.EventCallback hk;
    /// <summary>
    /// Stores all three delegates and subscribes OnEventRaised to PhotonNetwork.OnEventCall. Each
    /// call adds one more subscription, so after two calls every event is dispatched twice.
    /// </summary>
    public static void setDelegate(IServerConnectionResult pConnectionDelegate, IApiResult pApiDelegate, IGameEvent pGameEventDelegate)
    {
        connectionDelegate = pConnectionDelegate;
        apiDelegate = pApiDelegate;
        gameEventDelegate = pGameEventDelegate;

        PhotonNetwork.OnEventCall += OnEventRaised;
    }



    /// <summary>
    /// With autoJoinLobby off, the client stays on the master server after connecting, and
    /// OnConnectedToMaster then reports success. The return value only tells whether the connect
    /// attempt started, not whether it succeeded. Clients connect under the game version string
    /// "v1".
    /// </summary>
    public static bool conncectToServer()
    {
        PhotonNetwork.autoJoinLobby = false;
        return PhotonNetwork.ConnectUsingSettings("v1");
    }

    public static void registerUser(Dictionary<string, string> profile)
    {
        // The reply arrives later in OnWebRpcResponse, which hands the parsed profile to
        // loginResultCallBack.
        PhotonNetwork.WebRpc("CreateProfile", profile);
    }
    
    public static bool createAndJoinGame(int gameType)
    {
        Debug.Log("createAndJoinGame start :: " + DateTime.Now);
        var lobbyName = GameConstants.gameTypeString(gameType);
        // The game type picks the name of an SQL-type lobby, so rooms for different game types are
        // kept apart.
        TypedLobby lobby = new TypedLobby(lobbyName, LobbyType.SqlLobby);

        RoomOptions roomOptions = new RoomOptions();
        roomOptions.MaxPlayers = 5;
        // The room is named after the local user id, so repeated calls by the same user target one
        // room instead of creating new ones. The bool only says the request was sent; the outcome
        // comes through OnJoinedRoom or OnPhotonJoinRoomFailed.
        bool result = PhotonNetwork.JoinOrCreateRoom(GamePrefs.getUserId(), roomOptions, lobby);
        Debug.Log("createAndJoinGame end :: " + DateTime.Now);
        return result;
    }



    public static bool joinGame(int gameType)
    {       
        Debug.Log("joinGame start  :: " + DateTime.Now);
        var lobbyName = GameConstants.gameTypeString(gameType);
        TypedLobby lobby = new TypedLobby(lobbyName, LobbyType.SqlLobby);
        // Passes no property filter and an expected maximum of 5, so only rooms created with
        // MaxPlayers 5, as in createAndJoinGame, can match. FillRoom mode tries to fill existing
        // rooms before others. A failure comes back through OnPhotonRandomJoinFailed.
        bool result = PhotonNetwork.JoinRandomRoom(null, 5, MatchmakingMode.FillRoom, lobby, null, null);
        Debug.Log("joinGame end  :: " + DateTime.Now);
        return result;
    }


    public override void OnConnectedToPhoton()
    {
           base.OnConnectedToPhoton();
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        connectionDelegate.serverConnectionSuccessCallBack(true);
    }

    public override void OnConnectionFail(DisconnectCause cause)
    {
           base.OnConnectionFail(cause);
    }

    public override void OnCreatedRoom()
    {
           base.OnCreatedRoom();
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        // An empty message and code 0 mark success, in the same shape the join-failure callbacks
        // use.
        connectionDelegate.clientJoinedGame(true, string.Empty, 0);
    }

    public override void OnCustomAuthenticationFailed(string debugMessage)
    {
           base.OnCustomAuthenticationFailed(debugMessage);
    }

    public override void OnCustomAuthenticationResponse(Dictionary<string, object> data)
    {
           base.OnCustomAuthenticationResponse(data);
    }

    public override void OnDisconnectedFromPhoton()
    {
        base.OnDisconnectedFromPhoton();
        // Any disconnect, including a deliberate one, is reported to the delegate as a failure
        // with this fixed message.
        connectionDelegate.serverConnectionFailedCallBack("disconnected from server, try again");        
    }

    public override void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
           base.OnFailedToConnectToPhoton(cause);
    }

    public override void OnJoinedLobby()
    {
           base.OnJoinedLobby();
    }

    public override void OnLeftLobby()
    {
           base.OnLeftLobby();
    }

    public override void OnLeftRoom()
    {
           base.OnLeftRoom();
    }

    public override void OnLobbyStatisticsUpdate()
    {
           base.OnLobbyStatisticsUpdate();
    }

    public override void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
           base.OnPhotonCreateRoomFailed(codeAndMsg);
    }

    public override void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
           base.OnPhotonCustomRoomPropertiesChanged(propertiesThatChanged);
    }

    public override void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        base.OnPhotonJoinRoomFailed(codeAndMsg);
        // Index 0 holds the error code, which is parsed from its string form, and index 1 holds
        // the message.
        connectionDelegate.clientJoinedGame(false, codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));
    }

    public override void OnPhotonMaxCccuReached()
    {
           base.OnPhotonMaxCccuReached();
    }

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
           base.OnPhotonPlayerConnected(newPlayer);
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        base.OnPhotonPlayerDisconnected(otherPlayer);
        // Expects the leaving player to carry a "UserId" custom property with an integer string,
        // otherwise the lookup or int.Parse throws.
        string uId = otherPlayer.customProperties["UserId"].ToString();
        int userId = int.Parse(uId);
        // Uses code 5 and null content so the delegate sees this in the same form as a raised
        // event 5 that arrives through OnEventRaised.
        gameEventDelegate.receivedPlayerLeftGameEvent(5, null, userId);
    }

    public override void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
           base.OnPhotonPlayerPropertiesChanged(playerAndUpdatedProps);
    }

    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        base.OnPhotonRandomJoinFailed(codeAndMsg);
        connectionDelegate.clientJoinedGame(false, codeAndMsg[1].ToString(), int.Parse(codeAndMsg[0].ToString()));        
    }

    public override void OnUpdatedFriendList()
    {
           base.OnUpdatedFriendList();
    }

    public override void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
           base.OnMasterClientSwitched(newMasterClient);
    }

    public override void OnOwnershipRequest(object[] viewAndPlayer)
    {
           base.OnOwnershipRequest(viewAndPlayer);
    }

    public override void OnPhotonInstantiate(PhotonMessageInfo info)
    {
           base.OnPhotonInstantiate(info);
    }

    public override void OnReceivedRoomListUpdate()
    {
           base.OnReceivedRoomListUpdate();
    }

    public override void OnWebRpcResponse(ExitGames.Client.Photon.OperationResponse response)
    {
        base.OnWebRpcResponse(response);
        // The first response parameter is taken to be a JSON string, which is turned into a
        // string-to-string dictionary and passed on with false as the second argument.
        string data = (string)response.Parameters[0];
        Dictionary<string, string> profile = GameUtils.dictionaryFromJson(data);
        apiDelegate.loginResultCallBack(profile, false);
    }

    public static void OnEventRaised(byte eventCode, object content, int senderID)
    {
        // Maps raised event codes 1 to 8 onto the matching game-event delegate method and passes
        // the arguments through unchanged. Case 6 is written after 8 but matches like the others,
        // and codes outside 1 to 8 are ignored.
        switch (eventCode)
        {
            case 1:
                gameEventDelegate.receivedStartMatchingPlayersEvent(eventCode, content, senderID);
                break;
            case 2:
                gameEventDelegate.receivedSetGamePlayersEvent(eventCode, content, senderID);
                break;
            case 3:
                gameEventDelegate.receivedStartGamePlayEvent(eventCode, content, senderID);
                break;
            case 4:
                gameEventDelegate.receivedPlayerJoinedGameEvent(eventCode, content, senderID);
                break;
            case 5:
                gameEventDelegate.receivedPlayerLeftGameEvent(eventCode, content, senderID);
                break;
            case 7:
                gameEventDelegate.receivedPlayerPackEvent(eventCode, content, senderID);
                break;
            case 8:
                gameEventDelegate.receivedPlayerTurnEvent(eventCode, content, senderID);
                break;
            case 6:
                gameEventDelegate.receivedShuffleCardEvent(eventCode, content, senderID);
                break;
            default:
                break;
        }
    }

  
}
