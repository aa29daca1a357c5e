/// <summary>
/// Receives the room events GameNetworkManager relays, one method per event code.
/// </summary>
public interface IGameEvent
{
	/// <summary>
	/// Every method has the same signature as the relayed event: the code, an untyped content
	/// object and the sender's ID. Each implementer must cast content to whatever that event's
	/// sender put in it.
	/// </summary>
	void receivedStartMatchingPlayersEvent(byte eventCode, object content, int senderID);
	void receivedSetGamePlayersEvent(byte eventCode, object content, int senderID);
	void receivedStartGamePlayEvent(byte eventCode, object content, int senderID);
	void receivedPlayerJoinedGameEvent(byte eventCode, object content, int senderID);
	void receivedPlayerLeftGameEvent(byte eventCode, object content, int senderID);
	void receivedPlayerPackEvent(byte eventCode, object content, int senderID);
	void receivedPlayerTurnEvent(byte eventCode, object content, int senderID);
	void receivedShuffleCardEvent(byte eventCode, object content, int senderID);
}
