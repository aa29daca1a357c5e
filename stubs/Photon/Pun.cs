// Stand-in for Photon PUN classic 1.x (not rebuilt): players, rooms, the options of matchmaking and events,
// PhotonView with its RPCs, and Photon.PunBehaviour, whose callbacks PhotonNetwork's client calls. PunBehaviour
// derives from UnityEngine.MonoBehaviour directly (no Photon.MonoBehaviour), so that `MonoBehaviour` stays
// unambiguous in scripts that import both namespaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using StandIn;
using UnityEngine;

public enum DisconnectCause { DisconnectByServer }

public enum LobbyType { SqlLobby = 2 }

public enum MatchmakingMode { FillRoom }

public enum ReceiverGroup { Others, All }

public enum PhotonTargets { All }

public struct PhotonMessageInfo { }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class TypedLobby
{
    public string Name;
    public LobbyType Type;

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    /// <summary>The properties a SQL lobby filter can match on.</summary>
    public string[] CustomRoomPropertiesForLobby;
    /// <summary>The server plugin the room runs.</summary>
    public string[] Plugins;
}

public class RaiseEventOptions
{
    public ReceiverGroup Receivers;
}

public class PhotonPlayer
{
    internal PhotonPlayer(int id, Hashtable properties)
    {
        ID = id;
        customProperties = properties;
    }

    /// <summary>The actor number in the room; -1 outside a room.</summary>
    public int ID { get; internal set; }

    public Hashtable customProperties { get; private set; }

    /// <summary>The player with that actor number in the current room, or null.</summary>
    public static PhotonPlayer Find(int ID)
    {
        return PhotonNetwork.networkingPeer.players.TryGetValue(ID, out PhotonPlayer player) ? player : null;
    }

    /// <summary>Kept here at once; in a room the server also tells every player (this one too) on a later frame.
    /// The local player's properties set outside a room go along when it joins one.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        NetworkingPeer.Merge(customProperties, propertiesToSet);
        if (ID > 0) PhotonNetwork.networkingPeer.SetProperties(ID, propertiesToSet);
    }
}

public class RoomInfo
{
    public string name { get; private set; }

    public Hashtable customProperties { get; private set; }

    internal RoomInfo(string name, Hashtable properties)
    {
        this.name = name;
        customProperties = properties;
    }
}

public class Room : RoomInfo
{
    internal Room(string name, Hashtable properties) : base(name, properties) { }

    /// <summary>Kept here at once; the server then tells every player in the room (this one too) on a later frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        NetworkingPeer.Merge(customProperties, propertiesToSet);
        PhotonNetwork.networkingPeer.SetProperties(0, propertiesToSet);
    }
}

/// <summary>From PUN's PunTurnManager utility.</summary>
public static class TurnExtensions
{
    public static readonly string TurnPropKey = "Turn";

    public static int GetTurn(this RoomInfo room)
    {
        if (room == null || room.customProperties == null || !room.customProperties.ContainsKey(TurnPropKey)) return 0;
        return (int)room.customProperties[TurnPropKey];
    }
}

public class PhotonView : MonoBehaviour
{
    static int lastViewId;

    public int viewID = ++lastViewId;

    /// <summary>The view on the component's object; one is added when the object has none.</summary>
    public static PhotonView Get(Component component)
    {
        PhotonView view = component.GetComponent<PhotonView>();
        return view != null ? view : component.gameObject.AddComponent<PhotonView>();
    }

    /// <summary>Runs the [PunRPC] method here at once (PhotonTargets.All) and on the other players' clients through the server.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.networkingPeer.Rpc(this, methodName, parameters);
    }

    /// <summary>Calls the [PunRPC] methods of that name and arity on the components of this object.</summary>
    internal void ExecuteRpc(string methodName, object[] parameters)
    {
        var calls = gameObject.components.OfType<MonoBehaviour>().SelectMany(b => b.GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true) && m.GetParameters().Length == parameters.Length)
            .Select(m => (Action)(() => m.Invoke(b, parameters)))).ToList();
        if (calls.Count == 0) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] property! Args: " + parameters.Length);
        foreach (Action call in calls) Engine.Guard(call);
    }
}

namespace Photon
{
    /// <summary>PUN's callbacks, all no-ops until a script overrides them.</summary>
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnConnectionFail(DisconnectCause cause) { }
        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnCustomAuthenticationFailed(string debugMessage) { }
        public virtual void OnCustomAuthenticationResponse(Dictionary<string, object> data) { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnLeftLobby() { }
        public virtual void OnLobbyStatisticsUpdate() { }
        public virtual void OnReceivedRoomListUpdate() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonMaxCccuReached() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient) { }
        public virtual void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged) { }
        public virtual void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps) { }
        public virtual void OnOwnershipRequest(object[] viewAndPlayer) { }
        public virtual void OnPhotonInstantiate(PhotonMessageInfo info) { }
        public virtual void OnUpdatedFriendList() { }
        public virtual void OnWebRpcResponse(OperationResponse response) { }
    }
}
