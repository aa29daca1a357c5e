/*
 * Lists the connection, room, player and login events an implementing controller must handle, one
 * method for each, so it implements all eleven.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// What PhotonManager tells the controller attached to it.
	/// </summary>
	public interface IPhotonCallbacks
	{
		void ServerConnected();

		void ConnectedToMaster();

		void RoomJoined();

		void ServerDisconnected();

		void RoomPropertiesChanged(ExitGames.Client.Photon.Hashtable Properties);

		void RoomJoinFailed();

		void PlayerConnected(PhotonPlayer Player);

		void PlayerDisconnected(PhotonPlayer Player);

		void PlayerPropertiesChanged(PhotonPlayer Player, ExitGames.Client.Photon.Hashtable Properties);

		void RandomRoomJoinFailed();

		/// <summary>
		/// Unlike the others, this passes the player's data from a successful login rather than a
		/// network event.
		/// </summary>
		void OnLoginApiSuccess(PlayerDataModel PlayerData);
	}
}
