/// <summary>
/// Callbacks for a connection's success or failure and for joining a game.
/// </summary>
public interface IServerConnectionResult
{
	void serverConnectionSuccessCallBack(bool success);
	void serverConnectionFailedCallBack(string message);
	void clientJoinedGame(bool success, string message, int code);
}
