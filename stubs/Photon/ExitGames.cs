// Stand-in for the Photon .NET client library under PUN classic 1.x (not rebuilt): the Hashtable of custom
// properties, the operation response that carries a web RPC's answer, and the namespaces the scripts import
// without using anything from them.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a Dictionary whose indexer gives null for a missing key instead of throwing.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable() { }

        public Hashtable(IDictionary<object, object> values) : base(values) { }

        public new object this[object key]
        {
            get { return TryGetValue(key, out object value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters;
    }

    public class PhotonPeer
    {
        /// <summary>Operations reach the in-process server when they are made, so nothing is left to send.</summary>
        public bool SendOutgoingCommands() { return false; }
    }
}

namespace ExitGames.Client.Photon.Chat
{
    public class ChatPeer { }
}

namespace ExitGames.Client.Photon.LoadBalancing
{
    public class LoadBalancingClient { }
}

namespace Photon.Chat
{
    public class ChatClient { }
}
