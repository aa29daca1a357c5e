// Stands in for another player's device (not rebuilt): a Photon client with no scene, for the start's `other` and tests that need a
// second human at the table. It connects to the in-process server, joins a named room with its "profile"
// player property, raises events and PunRPCs, and records what the server sends it.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using StandIn;

namespace GameServer
{
    public sealed class HeadlessClient : IPhotonClient
    {
        readonly PhotonServer server;
        readonly Hashtable properties = new Hashtable();

        /// <summary>Connects at once; the server answers on a later frame.</summary>
        public HeadlessClient(PhotonServer server)
        {
            this.server = server;
            server.Connect(this);
        }

        /// <summary>The actor number in the room; 0 outside one.</summary>
        public int ActorNr { get; private set; }

        public string RoomName { get; private set; }

        /// <summary>The room's properties as this client knows them.</summary>
        public Hashtable RoomProperties { get; private set; } = new Hashtable();

        /// <summary>Every player's properties in the room, by actor number, as this client knows them.</summary>
        public readonly Dictionary<int, Hashtable> Players = new Dictionary<int, Hashtable>();

        public readonly List<(byte Code, object Content, int Sender)> Events = new List<(byte, object, int)>();

        public readonly List<(string Method, object[] Parameters)> Rpcs = new List<(string, object[])>();

        /// <summary>Every other message by name, in order, e.g. "JoinedRoom", "PlayerEntered 2", "JoinFailed 32765".</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>Joins the named room, or creates it in no lobby when there is none.</summary>
        public void JoinRoom(string roomName) { server.JoinRoom(this, roomName, new RoomOptions(), null, properties); }

        public void LeaveRoom() { server.LeaveRoom(this); }

        /// <summary>Sets the "profile" player property (a PlayerDataModel JSON string); it goes along when joining.</summary>
        public void SetProfile(string profileJson)
        {
            var changes = new Hashtable { { "profile", profileJson } };
            PhotonServer.Merge(properties, changes);
            if (ActorNr > 0) server.SetProperties(this, ActorNr, changes);
        }

        public void RaiseEvent(byte code, object content, ReceiverGroup receivers = ReceiverGroup.All) { server.RaiseEvent(this, code, content, receivers); }

        /// <summary>A PunRPC on the others' PhotonView of that view id, as this player's game would call it.</summary>
        public void Rpc(int viewId, string methodName, params object[] parameters) { server.Rpc(this, viewId, methodName, parameters); }

        void IPhotonClient.Connected() { Messages.Add("Connected"); }

        void IPhotonClient.Disconnected(DisconnectCause cause)
        {
            Messages.Add("Disconnected");
            ActorNr = 0;
        }

        void IPhotonClient.JoinedRoom(string name, int actorNr, Hashtable roomProperties, IDictionary<int, Hashtable> players, bool created)
        {
            Messages.Add("JoinedRoom");
            RoomName = name;
            ActorNr = actorNr;
            RoomProperties = roomProperties;
            Players.Clear();
            foreach (var p in players) Players[p.Key] = p.Value;
        }

        void IPhotonClient.JoinFailed(bool random, short code, string message) { Messages.Add("JoinFailed " + code); }

        void IPhotonClient.LeftRoom()
        {
            Messages.Add("LeftRoom");
            ActorNr = 0;
            RoomName = null;
        }

        void IPhotonClient.PlayerEntered(int actorNr, Hashtable properties)
        {
            Messages.Add("PlayerEntered " + actorNr);
            Players[actorNr] = properties;
        }

        void IPhotonClient.PlayerLeft(int actorNr)
        {
            Messages.Add("PlayerLeft " + actorNr);
            Players.Remove(actorNr);
        }

        void IPhotonClient.PropertiesChanged(int actorNr, Hashtable changes)
        {
            Messages.Add("PropertiesChanged " + actorNr);
            if (actorNr == 0) PhotonServer.Merge(RoomProperties, changes);
            else if (Players.TryGetValue(actorNr, out Hashtable player)) PhotonServer.Merge(player, changes);
        }

        void IPhotonClient.EventReceived(byte code, object content, int senderActorNr) { Events.Add((code, content, senderActorNr)); }

        void IPhotonClient.RpcReceived(int viewId, string methodName, object[] parameters) { Rpcs.Add((methodName, parameters)); }

        void IPhotonClient.WebRpcResponse(OperationResponse response) { Messages.Add("WebRpcResponse"); }
    }
}
