// Stand-in for the link between a Photon client and Photon's servers (not rebuilt): no network, the client and
// the in-process server (stubs/Server) call each other through these two interfaces. The server queues what it
// sends and hands it to the client on the engine's frame, never inside the client's own call.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace StandIn
{
    /// <summary>What a client asks of the server; the answers come later through IPhotonClient.</summary>
    public interface IPhotonServer
    {
        void Connect(IPhotonClient client);
        /// <summary>Joins the named room, or creates it with the options in the lobby; the player's properties go along.</summary>
        void JoinRoom(IPhotonClient client, string roomName, RoomOptions options, TypedLobby lobby, Hashtable playerProperties);
        void JoinRandomRoom(IPhotonClient client, TypedLobby lobby, string sqlLobbyFilter, byte expectedMaxPlayers, Hashtable playerProperties);
        void LeaveRoom(IPhotonClient client);
        /// <summary>Changes the room's properties (actor number 0) or a player's.</summary>
        void SetProperties(IPhotonClient client, int actorNr, Hashtable changes);
        void RaiseEvent(IPhotonClient client, byte code, object content, ReceiverGroup receivers);
        /// <summary>Relays a PunRPC to the other players in the room.</summary>
        void Rpc(IPhotonClient client, int viewId, string methodName, object[] parameters);
        void WebRpc(IPhotonClient client, string name, object parameters);
    }

    /// <summary>What the server tells a client, on the engine's frame.</summary>
    public interface IPhotonClient
    {
        void Connected();
        void Disconnected(DisconnectCause cause);
        /// <summary>The client is in the room as actorNr; players holds every player's properties, its own included.</summary>
        void JoinedRoom(string name, int actorNr, Hashtable roomProperties, IDictionary<int, Hashtable> players, bool created);
        void JoinFailed(bool random, short code, string message);
        void LeftRoom();
        void PlayerEntered(int actorNr, Hashtable properties);
        void PlayerLeft(int actorNr);
        /// <summary>The room's properties changed (actor number 0) or a player's.</summary>
        void PropertiesChanged(int actorNr, Hashtable changes);
        /// <summary>An event from a player, or from the room plugin (sender 0).</summary>
        void EventReceived(byte code, object content, int senderActorNr);
        void RpcReceived(int viewId, string methodName, object[] parameters);
        void WebRpcResponse(OperationResponse response);
    }
}
