// Stands in for Photon's cloud (not rebuilt): an in-process server for the game's PUN client and for headless
// test clients. It keeps the connections, the rooms of each named lobby with their players and properties,
// relays events and PunRPCs, runs the room plugin each room names, and answers web RPCs from the Store. All it
// sends waits in one queue that it works through on the engine's frame, so nothing reaches a client inside the
// client's own call, and a room plugin hears of a join or an event only after the clients were told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ExitGames.Client.Photon;
using StandIn;

namespace GameServer
{
    public sealed class PhotonServer : IPhotonServer
    {
        // Photon's codes: failed joins, the web RPC operation and a web service that did not answer.
        const short GameClosed = 32764, GameFull = 32765, NoRandomMatchFound = 32760, ExternalHttpCallFailed = 32744;
        const byte WebRpcOperation = 219;

        readonly Queue<Action> queue = new Queue<Action>();
        readonly Dictionary<IPhotonClient, Connection> connections = new Dictionary<IPhotonClient, Connection>();
        readonly List<ServerRoom> rooms = new List<ServerRoom>();

        /// <summary>Room plugins by the name a client puts in RoomOptions.Plugins.</summary>
        public Dictionary<string, Func<IRoomPlugin>> Plugins { get; } = new Dictionary<string, Func<IRoomPlugin>>();

        public Store Store { get; } = new Store();

        public PhotonServer()
        {
            // The game's room plugin, which the client names when it creates a room.
            TeenPattiPlugin.Register(this);
        }

        /// <summary>The rooms open now, in the order they were created.</summary>
        public IReadOnlyList<ServerRoom> Rooms { get { return rooms; } }

        /// <summary>Drops a client's connection, as a network failure would: it leaves its room and is told it was disconnected.</summary>
        public void Drop(IPhotonClient client)
        {
            Connection c = connections[client];
            connections.Remove(client);
            c.Open = false;
            Leave(c);
            Post(() => client.Disconnected(DisconnectCause.DisconnectByServer));
        }

        internal void Post(Action action) { queue.Enqueue(action); }

        /// <summary>Works through what was queued before this frame; what that queues waits for the next frame.</summary>
        void Pump()
        {
            for (int n = queue.Count; n > 0; n--) StandIn.Engine.Guard(queue.Dequeue());
        }

        /// <summary>Hands a message to a client on a later frame, if it is still connected (and still in the room, when one is given).</summary>
        internal void Deliver(Connection c, ServerRoom room, Action<IPhotonClient> message)
        {
            Post(() => { if (c.Open && (room == null || c.Room == room)) message(c.Client); });
        }

        /// <summary>Works on what a client asked for on a later frame, if it is still connected.</summary>
        void Handle(IPhotonClient client, Action<Connection> operation)
        {
            Post(() => { if (connections.TryGetValue(client, out Connection c)) operation(c); });
        }

        public void Connect(IPhotonClient client)
        {
            StandIn.Engine.OnFrame -= Pump;
            StandIn.Engine.OnFrame += Pump;
            var c = connections[client] = new Connection(client);
            Deliver(c, null, x => x.Connected());
        }

        public void JoinRoom(IPhotonClient client, string roomName, RoomOptions options, TypedLobby lobby, Hashtable playerProperties)
        {
            var properties = new Hashtable(playerProperties);
            Handle(client, c =>
            {
                ServerRoom room = rooms.FirstOrDefault(r => r.Name == roomName);
                if (room == null) Enter(c, Create(roomName, options, lobby), properties, true);
                else if (!room.IsOpen || room.Full) Deliver(c, null, x => x.JoinFailed(false, room.IsOpen ? GameFull : GameClosed, room.IsOpen ? "Game full" : "Game closed"));
                else Enter(c, room, properties, false);
            });
        }

        public void JoinRandomRoom(IPhotonClient client, TypedLobby lobby, string sqlLobbyFilter, byte expectedMaxPlayers, Hashtable playerProperties)
        {
            var properties = new Hashtable(playerProperties);
            Handle(client, c =>
            {
                ServerRoom room = rooms.FirstOrDefault(r => r.LobbyName == LobbyName(lobby) && r.IsOpen && !r.Full
                    && (expectedMaxPlayers == 0 || r.MaxPlayers == expectedMaxPlayers) && r.Matches(sqlLobbyFilter));
                if (room == null) Deliver(c, null, x => x.JoinFailed(true, NoRandomMatchFound, "No match found"));
                else Enter(c, room, properties, false);
            });
        }

        public void LeaveRoom(IPhotonClient client)
        {
            Handle(client, c =>
            {
                Leave(c);
                Deliver(c, null, x => x.LeftRoom());
            });
        }

        public void SetProperties(IPhotonClient client, int actorNr, Hashtable changes)
        {
            Handle(client, c =>
            {
                if (c.Room == null) return;
                if (actorNr == 0) c.Room.SetProperties(changes);
                else c.Room.SetPlayerProperties(actorNr, changes);
            });
        }

        public void RaiseEvent(IPhotonClient client, byte code, object content, ReceiverGroup receivers)
        {
            Handle(client, c =>
            {
                ServerRoom room = c.Room;
                if (room == null) return;
                foreach (Connection to in room.actors)
                    if (receivers == ReceiverGroup.All || to != c) Deliver(to, room, x => x.EventReceived(code, content, c.ActorNr));
                if (room.plugin != null) Post(() => room.plugin.OnRaiseEvent(room, c.ActorNr, code, content));
            });
        }

        public void Rpc(IPhotonClient client, int viewId, string methodName, object[] parameters)
        {
            Handle(client, c =>
            {
                if (c.Room == null) return;
                foreach (Connection to in c.Room.actors)
                    if (to != c) Deliver(to, c.Room, x => x.RpcReceived(viewId, methodName, parameters));
            });
        }

        public void WebRpc(IPhotonClient client, string name, object parameters)
        {
            Handle(client, c =>
            {
                string reply = WebRpcs.Answer(Store, name, parameters as IDictionary<string, string> ?? new Dictionary<string, string>());
                var response = new OperationResponse { OperationCode = WebRpcOperation, Parameters = new Dictionary<byte, object>() };
                if (reply != null) response.Parameters[0] = reply;
                else
                {
                    response.ReturnCode = ExternalHttpCallFailed;
                    response.DebugMessage = "No web service answers '" + name + "'";
                }
                Deliver(c, null, x => x.WebRpcResponse(response));
            });
        }

        static string LobbyName(TypedLobby lobby) { return lobby == null ? "" : lobby.Name; }

        ServerRoom Create(string name, RoomOptions options, TypedLobby lobby)
        {
            IRoomPlugin plugin = (options.Plugins ?? new string[0]).Where(Plugins.ContainsKey).Select(p => Plugins[p]()).FirstOrDefault();
            var room = new ServerRoom(this, name, LobbyName(lobby), options, plugin);
            rooms.Add(room);
            plugin?.OnCreateGame(room);
            return room;
        }

        void Enter(Connection c, ServerRoom room, Hashtable properties, bool created)
        {
            c.Room = room;
            c.ActorNr = ++room.lastActorNr;
            c.Properties = properties;
            foreach (Connection other in room.actors) Deliver(other, room, x => x.PlayerEntered(c.ActorNr, new Hashtable(properties)));
            room.actors.Add(c);
            var players = room.actors.ToDictionary(a => a.ActorNr, a => new Hashtable(a.Properties));
            var roomProperties = new Hashtable(room.Properties);
            Deliver(c, room, x => x.JoinedRoom(room.Name, c.ActorNr, roomProperties, players, created));
            if (room.plugin != null) Post(() => room.plugin.OnJoin(room, c.ActorNr));
        }

        void Leave(Connection c)
        {
            ServerRoom room = c.Room;
            if (room == null) return;
            room.actors.Remove(c);
            c.Room = null;
            foreach (Connection other in room.actors) Deliver(other, room, x => x.PlayerLeft(c.ActorNr));
            if (room.plugin != null) Post(() => room.plugin.OnLeave(room, c.ActorNr));
            // Photon drops a room when its last player has left.
            if (room.actors.Count == 0) rooms.Remove(room);
        }

        internal static void Merge(Hashtable target, Hashtable changes)
        {
            foreach (var pair in changes.ToList()) target[pair.Key] = pair.Value;
        }
    }

    /// <summary>One client's connection: its room, actor number there and player properties.</summary>
    sealed class Connection
    {
        public readonly IPhotonClient Client;
        public bool Open = true;
        public ServerRoom Room;
        public int ActorNr;
        public Hashtable Properties = new Hashtable();

        public Connection(IPhotonClient client) { Client = client; }
    }

    /// <summary>A room plugin; the room calls these in order, on the engine's frame.</summary>
    public interface IRoomPlugin
    {
        /// <summary>The room was just created, before its first actor joins.</summary>
        void OnCreateGame(ServerRoom room);
        /// <summary>After an actor joined: it is in ActorNumbers, its player properties are set, and it has had OnJoinedRoom.</summary>
        void OnJoin(ServerRoom room, int actorNr);
        /// <summary>After an actor left (no longer in ActorNumbers).</summary>
        void OnLeave(ServerRoom room, int actorNr);
        /// <summary>Each RaiseEvent a client sent, after it was relayed to its receivers.</summary>
        void OnRaiseEvent(ServerRoom room, int actorNr, byte code, object content);
    }

    /// <summary>One room on the server.</summary>
    public sealed class ServerRoom
    {
        readonly PhotonServer server;
        readonly string[] lobbyProperties;
        internal readonly IRoomPlugin plugin;
        internal readonly List<Connection> actors = new List<Connection>();
        internal int lastActorNr;

        internal ServerRoom(PhotonServer server, string name, string lobbyName, RoomOptions options, IRoomPlugin plugin)
        {
            this.server = server;
            this.plugin = plugin;
            Name = name;
            LobbyName = lobbyName;
            MaxPlayers = options.MaxPlayers;
            Properties = new Hashtable(options.CustomRoomProperties ?? new Hashtable());
            lobbyProperties = options.CustomRoomPropertiesForLobby ?? new string[0];
        }

        public string Name { get; }

        /// <summary>The name of the lobby the room was made in, e.g. "normal_table11".</summary>
        public string LobbyName { get; }

        /// <summary>0 means no limit.</summary>
        public int MaxPlayers { get; }

        /// <summary>A closed room is found by no join.</summary>
        public bool IsOpen { get; set; } = true;

        /// <summary>The current custom room properties: read them, change them through SetProperties.</summary>
        public Hashtable Properties { get; }

        /// <summary>The human actors now in the room, in join order.</summary>
        public IReadOnlyList<int> ActorNumbers { get { return actors.Select(a => a.ActorNr).ToList(); } }

        public Store Store { get { return server.Store; } }

        internal bool Full { get { return MaxPlayers > 0 && actors.Count >= MaxPlayers; } }

        /// <summary>That actor's custom player properties, or null when it is not in the room.</summary>
        public Hashtable PlayerProperties(int actorNr) { return actors.FirstOrDefault(a => a.ActorNr == actorNr)?.Properties; }

        /// <summary>Merges the changes; every client in the room then hears OnPhotonCustomRoomPropertiesChanged(changes).</summary>
        public void SetProperties(Hashtable changes)
        {
            PhotonServer.Merge(Properties, changes);
            foreach (Connection c in actors) server.Deliver(c, this, x => x.PropertiesChanged(0, new Hashtable(changes)));
        }

        /// <summary>Merges the changes; every client in the room then hears OnPhotonPlayerPropertiesChanged([player, changes]).</summary>
        public void SetPlayerProperties(int actorNr, Hashtable changes)
        {
            Hashtable properties = PlayerProperties(actorNr);
            if (properties == null) return;
            PhotonServer.Merge(properties, changes);
            foreach (Connection c in actors) server.Deliver(c, this, x => x.PropertiesChanged(actorNr, new Hashtable(changes)));
        }

        /// <summary>Sends an event from the server (sender 0) to the listed actors, or to every actor when none is listed.</summary>
        public void SendEvent(byte code, object content, params int[] toActors)
        {
            foreach (Connection c in actors)
                if (toActors.Length == 0 || toActors.Contains(c.ActorNr)) server.Deliver(c, this, x => x.EventReceived(code, content, 0));
        }

        /// <summary>The SQL lobby filter the game uses, "C0 = 1": one lobby property compared with a value.</summary>
        internal bool Matches(string sqlLobbyFilter)
        {
            if (string.IsNullOrEmpty(sqlLobbyFilter)) return true;
            string[] parts = sqlLobbyFilter.Split('=');
            string key = parts[0].Trim();
            return lobbyProperties.Contains(key) && Convert.ToString(Properties[key], CultureInfo.InvariantCulture) == parts[1].Trim().Trim('\'');
        }
    }
}
