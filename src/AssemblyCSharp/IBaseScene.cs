namespace AssemblyCSharp
{
	/// <summary>
	/// What GameController tells the scene attached to it.
	/// </summary>
	public interface IBaseScene
	{
		void ServerConnected();

		void ServerDisconnected();

		void RoomJoinSuccess();

		void RoomJoinFailure();

		void LoginSuccessfully();
	}
}
