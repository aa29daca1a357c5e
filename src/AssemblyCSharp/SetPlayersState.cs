/*
 * Shows every active player's seat when the players state is entered and fills each seat with
 * profile data from Photon custom properties. For the open, joker, normal and private table types,
 * the scores of players other than the local one are hidden. Any other game type leaves all scores
 * visible. SetUserData reads bot profiles from the room and human profiles from each player's own
 * properties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ExitGames.Client.Photon;
namespace AssemblyCSharp
{
    public class SetPlayersState: BaseGameState
    {
		public SetPlayersState(){
   
        }
    
        public override void Enter() 
		{
            base.Enter();
			
			Debug.Log("SetPlayersStateEnter");
			
			List<PlayerController> Players = this.PlayerContainer.GetActivePlayers();

            for (int i = 0;i< Players.Count; i++)
			{
				var Player = Players[i];
				Player.Show();
				if(GameType == GameType.OPEN_TABLE && !(Player is MyPlayerController))
				{
					Player.HidePlayerScore();
				}else if(GameType == GameType.JOKER_TABLE && !(Player is MyPlayerController))
				{
					Player.HidePlayerScore();
				}else if(GameType == GameType.NORMAL_TABLE && !(Player is MyPlayerController))
				{
					Player.HidePlayerScore();
				}else if(GameType == GameType.PRIVATE_TABLE && !(Player is MyPlayerController))
				{
					Player.HidePlayerScore();
				}
				// Profile data is looked up by the seat's Photon ID, which decides whether the bot
				// or the human path is taken.
				SetUserData(Player.PhotonID, Players[i]);
			}
		}
		
		public override void Exit()
		{
			base.Exit();
			
			Debug.Log("SetPlayersStateExit");
		}	

		/// <summary>
		/// Bots have no PhotonPlayer, so their profile JSON is read from the room's "BotProperties"
		/// entry, and every bot seat reads that same entry. Human players' profiles come from their
		/// own "profile" property.
		/// </summary>
		private void SetUserData(int PhotonID, PlayerController PlayerController)
		{		
			if(BotPhotonID.IsBot(PhotonID))
			{
				string PlayerDataJson = (string)PhotonNetwork.room.customProperties["BotProperties"];
				PlayerDataModel PlayerData = JsonUtility.FromJson<PlayerDataModel>(PlayerDataJson);
				if(PlayerData != null)
					{
						Debug.Log("PlayerDataJsonnnnnnnnnnnnnnnnnnnnnnnnnnnnnn!!!!!!!!!!!!" +PlayerData);
							PlayerController.SetData(PlayerData);
					// IsBot is set only when the bot JSON parses to a non-null model.
					PlayerController.IsBot = true;

					}
			}
			else
			{
				PhotonPlayer player = PhotonPlayer.Find(PhotonID);
				// If the Photon player cannot be found, or has no profile JSON, the seat keeps
				// whatever data it had.
				if (player != null)
				{
					ExitGames.Client.Photon.Hashtable CustomPlayerProperties = player.customProperties;
					string PlayerDataJson = (string)CustomPlayerProperties["profile"];
					if(!string.IsNullOrEmpty(PlayerDataJson))
					{
						PlayerDataModel PlayerData = JsonUtility.FromJson<PlayerDataModel>(PlayerDataJson);
						
						PlayerController.SetData(PlayerData);
					}
					
				}	
			}
		}
    }
}
