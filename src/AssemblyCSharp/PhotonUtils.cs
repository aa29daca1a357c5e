using UnityEngine;

namespace AssemblyCSharp
{
	public static class PhotonUtils
	{
		/// <summary>
		/// Puts the saved player data, as JSON, into the local player's property "profile", where
		/// the other seats at the table read it.
		/// </summary>
		public static void SaveUserInPhoton()
		{
			ExitGames.Client.Photon.Hashtable Properties = new ExitGames.Client.Photon.Hashtable();
			Properties["profile"] = JsonUtility.ToJson(PlayerConfig.GetPlayerData());
			PhotonNetwork.player.SetCustomProperties(Properties);
		}
	}
}
