// Stand-in for Photon PUN classic 1.x (not rebuilt): PhotonNetwork and the client state that PUN keeps in its
// NetworkingPeer. There is no network: ConnectUsingSettings and Reconnect reach the in-process server that
// PhotonServerSettings.Server names (the start sets it). The server hands its answers over on the engine's frame,
// and the client then calls PUN's callbacks on every active Photon.PunBehaviour, as PUN does.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon;
using StandIn;
using UnityEngine;

/// <summary>
/// Mirrors PUN's static client API over one NetworkingPeer: each operation checks the peer's
/// status, moves it on, and hands the request to the server, whose later calls through
/// IPhotonClient update the room and players and fire the callbacks. Status runs Disconnected,
/// Connecting, ConnectedToMaster, Joining, Joined, Leaving. A failed join or a left room returns it
/// to ConnectedToMaster, and a drop returns it to Disconnected. Players are sorted by actor number,
/// so the first key is the master client. Assigning ServerSettings.Server replaces the peer,
/// discarding all of that state.
/// </summary>
public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    /// <summary>Called for each event that reaches this client; the sender is 0 for the room plugin's events.</summary>
    public static EventCallback OnEventCall;

    public static NetworkingPeer networkingPeer = new NetworkingPeer();

    public static readonly ServerSettings PhotonServerSettings = new ServerSettings();

    /// <summary>PUN's default: on reaching the master server the client joins the default lobby (OnJoinedLobby)
    /// instead of calling OnConnectedToMaster. The game sets it false before connecting.</summary>
    public static bool autoJoinLobby = true;

    public static bool connected { get { return networkingPeer.status > NetworkingPeer.Status.Connecting; } }

    public static bool connectedAndReady
    {
        get { return networkingPeer.status == NetworkingPeer.Status.ConnectedToMaster || networkingPeer.status == NetworkingPeer.Status.Joined; }
    }

    /// <summary>The master client is the player with the lowest actor number in the room.</summary>
    public static bool isMasterClient { get { return room != null && networkingPeer.players.Keys.First() == player.ID; } }

    public static PhotonPlayer player { get { return networkingPeer.localPlayer; } }

    public static PhotonPlayer[] playerList { get { return room == null ? new[] { player } : networkingPeer.players.Values.ToArray(); } }

    public static Room room { get { return networkingPeer.room; } }

    /// <summary>
    /// gameVersion is ignored here, whereas PUN uses it to keep clients of different versions
    /// apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion) { return networkingPeer.Connect(PhotonServerSettings.Server, "ConnectUsingSettings"); }

    /// <summary>Goes back to the server of the last connection; fails when there was none or the client is not disconnected.</summary>
    public static bool Reconnect() { return networkingPeer.Connect(networkingPeer.server, "Reconnect"); }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!networkingPeer.BeginJoin("JoinOrCreateRoom")) return false;
        networkingPeer.server.JoinRoom(networkingPeer, roomName, roomOptions ?? new RoomOptions(), typedLobby, player.customProperties);
        return true;
    }

    /// <summary>
    /// Only the lobby, the SQL filter and the max players reach the server here;
    /// expectedCustomRoomProperties, matchingType and expectedUsers are ignored, whereas PUN
    /// matches rooms on them.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
    {
        if (!networkingPeer.BeginJoin("JoinRandomRoom")) return false;
        networkingPeer.server.JoinRandomRoom(networkingPeer, typedLobby, sqlLobbyFilter, expectedMaxPlayers, player.customProperties);
        return true;
    }

    /// <summary>
    /// becomeInactive is ignored, so the player leaves outright, whereas PUN can keep the player
    /// inactive in the room.
    /// </summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (networkingPeer.status != NetworkingPeer.Status.Joined)
        {
            Debug.LogWarning("Not sending leave operation. State is not 'Joined': " + networkingPeer.status);
            return false;
        }
        networkingPeer.status = NetworkingPeer.Status.Leaving;
        networkingPeer.server.LeaveRoom(networkingPeer);
        return true;
    }

    /// <summary>
    /// sendReliable is ignored here, whereas PUN sends an unreliable event without resending it if
    /// it is lost.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (networkingPeer.status != NetworkingPeer.Status.Joined || eventCode >= 200)
        {
            Debug.LogWarning("RaiseEvent() failed. Your event is not being sent! Check if your are in a Room and the eventCode must be less than 200 (0..199).");
            return false;
        }
        networkingPeer.server.RaiseEvent(networkingPeer, eventCode, eventContent, options == null ? ReceiverGroup.Others : options.Receivers);
        return true;
    }

    /// <summary>The answer comes in OnWebRpcResponse.</summary>
    public static bool WebRpc(string name, object parameters)
    {
        if (!connected)
        {
            Debug.LogError("WebRpc() failed. Client is not connected. Current state: " + networkingPeer.status);
            return false;
        }
        networkingPeer.server.WebRpc(networkingPeer, name, parameters);
        return true;
    }
}

/// <summary>Names the server the client connects to (PUN's PhotonServerSettings asset).</summary>
public class ServerSettings
{
    IPhotonServer server;

    /// <summary>The in-process server; setting it starts the client afresh (not connected, in no room).</summary>
    public IPhotonServer Server
    {
        get { return server; }
        set
        {
            server = value;
            PhotonNetwork.networkingPeer = new NetworkingPeer();
        }
    }
}

public class LoadBalancingPeer : PhotonPeer { }

/// <summary>The client's connection, its room and the room's players; the server calls it on the engine's frame.</summary>
public class NetworkingPeer : LoadBalancingPeer, IPhotonClient
{
    internal enum Status { Disconnected, Connecting, ConnectedToMaster, Joining, Joined, Leaving }

    internal Status status;
    internal IPhotonServer server;
    internal readonly PhotonPlayer localPlayer = new PhotonPlayer(-1, new Hashtable());
    internal Room room;
    internal readonly SortedDictionary<int, PhotonPlayer> players = new SortedDictionary<int, PhotonPlayer>();

    internal bool Connect(IPhotonServer to, string operation)
    {
        if (to == null || status != Status.Disconnected)
        {
            Debug.LogWarning(operation + "() failed. " + (to == null ? "There is no server to connect to; the client wasn't connected before." : "Can only connect while disconnected. Current state: " + status));
            return false;
        }
        server = to;
        status = Status.Connecting;
        server.Connect(this);
        return true;
    }

    internal bool BeginJoin(string operation)
    {
        if (status == Status.ConnectedToMaster)
        {
            status = Status.Joining;
            return true;
        }
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
        return false;
    }

    internal void SetProperties(int actorNr, Hashtable changes)
    {
        if (status == Status.Joined) server.SetProperties(this, actorNr, new Hashtable(changes));
    }

    internal void Rpc(PhotonView view, string methodName, object[] parameters)
    {
        if (status == Status.Joined) server.Rpc(this, view.viewID, methodName, parameters);
        else Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
        view.ExecuteRpc(methodName, parameters);
    }

    static void Each(Action<PunBehaviour> callback)
    {
        foreach (PunBehaviour b in Engine.FindAll<PunBehaviour>()) Engine.Guard(() => callback(b));
    }

    internal static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (var pair in changes.ToList()) target[pair.Key] = pair.Value;
    }

    void ToMaster()
    {
        status = Status.ConnectedToMaster;
        if (PhotonNetwork.autoJoinLobby) Each(b => b.OnJoinedLobby());
        else Each(b => b.OnConnectedToMaster());
    }

    void ClearRoom()
    {
        room = null;
        players.Clear();
        localPlayer.ID = -1;
    }

    void IPhotonClient.Connected()
    {
        Each(b => b.OnConnectedToPhoton());
        ToMaster();
    }

    void IPhotonClient.Disconnected(DisconnectCause cause)
    {
        status = Status.Disconnected;
        ClearRoom();
        Each(b => b.OnConnectionFail(cause));
        Each(b => b.OnDisconnectedFromPhoton());
    }

    void IPhotonClient.JoinedRoom(string name, int actorNr, Hashtable roomProperties, IDictionary<int, Hashtable> playerProperties, bool created)
    {
        room = new Room(name, roomProperties);
        localPlayer.ID = actorNr;
        players.Clear();
        foreach (var p in playerProperties) players[p.Key] = p.Key == actorNr ? localPlayer : new PhotonPlayer(p.Key, p.Value);
        status = Status.Joined;
        if (created) Each(b => b.OnCreatedRoom());
        Each(b => b.OnJoinedRoom());
    }

    void IPhotonClient.JoinFailed(bool random, short code, string message)
    {
        status = Status.ConnectedToMaster;
        var codeAndMsg = new object[] { code, message };
        if (random) Each(b => b.OnPhotonRandomJoinFailed(codeAndMsg));
        else Each(b => b.OnPhotonJoinRoomFailed(codeAndMsg));
    }

    void IPhotonClient.LeftRoom()
    {
        ClearRoom();
        Each(b => b.OnLeftRoom());
        ToMaster();
    }

    void IPhotonClient.PlayerEntered(int actorNr, Hashtable properties)
    {
        var player = players[actorNr] = new PhotonPlayer(actorNr, properties);
        Each(b => b.OnPhotonPlayerConnected(player));
    }

    void IPhotonClient.PlayerLeft(int actorNr)
    {
        int master = players.Keys.First();
        PhotonPlayer player = players[actorNr];
        players.Remove(actorNr);
        Each(b => b.OnPhotonPlayerDisconnected(player));
        if (actorNr == master) Each(b => b.OnMasterClientSwitched(players.Values.First()));
    }

    void IPhotonClient.PropertiesChanged(int actorNr, Hashtable changes)
    {
        if (actorNr == 0)
        {
            Merge(room.customProperties, changes);
            Each(b => b.OnPhotonCustomRoomPropertiesChanged(changes));
        }
        else if (players.TryGetValue(actorNr, out PhotonPlayer player))
        {
            Merge(player.customProperties, changes);
            Each(b => b.OnPhotonPlayerPropertiesChanged(new object[] { player, changes }));
        }
    }

    void IPhotonClient.EventReceived(byte code, object content, int senderActorNr)
    {
        Engine.Guard(() => PhotonNetwork.OnEventCall?.Invoke(code, content, senderActorNr));
    }

    void IPhotonClient.RpcReceived(int viewId, string methodName, object[] parameters)
    {
        PhotonView view = Engine.FindAll<PhotonView>().FirstOrDefault(v => v.viewID == viewId);
        if (view == null) Debug.LogWarning("Received RPC \"" + methodName + "\" for viewID " + viewId + " but this PhotonView does not exist!");
        else view.ExecuteRpc(methodName, parameters);
    }

    void IPhotonClient.WebRpcResponse(OperationResponse response) { Each(b => b.OnWebRpcResponse(response)); }
}
