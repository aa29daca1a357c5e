/*
 * Sets up the table between games. It clears coins, resets the table and Game, and resets every
 * player slot, hiding slots with no occupant. On a private table it shows the invite code taken
 * from the room name. After a 5 s countdown it sends the game-complete event, but only if
 * PlayerContainer reports a valid user. Players joining during the wait are added as guests from
 * their Photon profile.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	public class NextGameWaitState : BaseGameState
	{
		public NextGameWaitState()
		{
		}
			
		public override void Enter()
		{
			base.Enter();

			// Unity delays Destroy until the end of the frame, so childCount and the child indices
			// stay the same while this loop runs.
			for (int i = 0; i < GameObject.Find ("CoinPanel").transform.childCount; i++) {
				GameObject.Destroy (GameObject.Find ("CoinPanel").transform.GetChild (i).gameObject);
			}
			this.TableController.ShowNextGameMessage();
			this.TableController.SetWaitMessage ("Next game start shortly, Please wait...");
			this.TableController.Reset();
			Game.Reset();
			this.TableController.HideFooterView();
			this.TableController.HideChatViews();
			this.TableController.HideSideShowFrom();
			this.TableController.HideHukumCard ();
			this.TableController.HideSideShowTo();
			this.TableController.ResetCheckboxs ();
			this.TableController.HideHammerView();

			this.TableController.PotPanel.Reset();
			this.TableController.PotPanel.HidePot();
			this.TableController.HideAnimPot ();
			this.TableController.HideNextGameGuestMessage ();
			this.TableController.HideRings ();

			if (this.GameType == GameType.PRIVATE_TABLE) {
				this.TableController.ShowInvitePannel ();
				string roomName = GameController.Instance.RoomName;
				if (!string.IsNullOrEmpty (roomName)) {
					// The invite code is the part after the underscore, and only names with
					// exactly two parts give one. Example: "x_y" sets "y".
					string[] parts = roomName.Split ('_');
					if (parts.Length == 2) {
						this.TableController.SetInviteCode(parts[1]);
					}
				}
			} else {
				this.TableController.HideInvitePannel ();
			}

			foreach (PlayerController playerController in this.AvailablePlayers)
			{
				playerController.PlayerType = (int)PlayerTypeEnum.BLANK;
				playerController.IsBot = false;
				playerController.GetComponent<DisabledState>().ActiveState();
				playerController.ResetCardImages();
				playerController.HideWinnerTextImage();
				playerController.HideChaalAmountView ();
				playerController.StopAnimation();
				playerController.ResetCardAnimator();
				if (!this.PlayerContainer.IsOccupant(playerController))
				{
					playerController.ResetPlayerImage();
					playerController.Hide();
				}
				playerController.HideHammer();
				// Everyone starts the next game blind. A PreviousChaal of -1 means
				// MyTurn.SetChaalAmount applies no own-chaal floor.
				playerController.ChaalType = (int)model.ChaalType.BLIND;
				playerController.PreviousChaal = new Decimal(-1);

				playerController.HideCardsPanel ();
				playerController.HideShowView ();
				playerController.SetDealer (false);
				playerController.HideState ();
				playerController.HideWaveView ();
				playerController.HideWinnerWheal ();
				playerController.HideStarAnim ();
			}


			// This animation is for 5 seconds
			float NextGameStartTime = 5f;

			// Counts down from 5. StartNextGame runs after the last one-second wait.
			StartCoroutine(NextGameWaitTime(NextGameStartTime));
		}

		public override void Exit()
		{
			base.Exit();

			this.TableController.HideNextGameMessage();
			foreach (PlayerController playerController in this.AvailablePlayers)
			{
				playerController.ResetPlayerImage();
				playerController.Hide();
			}
		}

		public override void PlayerJoin(int PlayerPos, int PhotonID) {
			PhotonPlayer player = PhotonPlayer.Find (PhotonID);
			if (player != null) {
				Debug.Log ("PhotonId Id found");
				this.PlayerContainer.AddGuestPlayer (PlayerPos, PhotonID);
				PlayerController playerController = this.PlayerContainer.Get (PlayerPos);
				playerController.PlayerType = (int)PlayerTypeEnum.BLANK;
				playerController.GlobalPosition = PlayerPos;
				playerController.PhotonID = PhotonID;
				ExitGames.Client.Photon.Hashtable custom = player.customProperties;

				// The profile property is expected to hold JSON for a PlayerDataModel. The slot is
				// shown even when that JSON is empty.
				string PlayerDataJson = (string)custom ["profile"];

				this.PlayerContainer.Get (PlayerPos).Show ();

				if (!string.IsNullOrEmpty (PlayerDataJson)) {
					Debug.Log ("PlayerDataJsonnnnnnnnnnnnnnnnnnnnnnnnnnnnnn!!!!!!!!!!!!" + PlayerDataJson);
					PlayerDataModel playerdatamodel = JsonUtility.FromJson<PlayerDataModel> (PlayerDataJson);
					playerController.SetData (playerdatamodel);
				}

				// Scores are hidden on open, joker, normal and private tables, and shown for any
				// other game type.
				if (this.GameType == GameType.OPEN_TABLE) {
					playerController.HidePlayerScore ();
				} else if (this.GameType == GameType.JOKER_TABLE) {
					playerController.HidePlayerScore ();
				} else if (this.GameType == GameType.NORMAL_TABLE) {
					playerController.HidePlayerScore ();
				} else if (this.GameType == GameType.PRIVATE_TABLE) {
					playerController.HidePlayerScore ();
				} else {
					playerController.ShowPlayerScore ();
				}
			} else {
				Debug.Log ("Photon Id not found");
			}
		}

		public IEnumerator NextGameWaitTime(float NextGameStartTime) {

			// Wait for next game start timer to fire
			while (NextGameStartTime > 0)
			{
				// Example: starting at 5, the message shows 5, 4, 3, 2, 1, each for one second.
				this.TableController.SetWaitMessage ("Next game start shortly, Please wait..." + NextGameStartTime);
				yield return new WaitForSeconds(1);
				Debug.Log("NextGameStartTime:"+NextGameStartTime);
				NextGameStartTime--;
			}

			StartNextGame ();

		}

		public void StartNextGame()
		{
			Debug.Log ("StartNextGame()");
			if (this.PlayerContainer.isValidUser()) {
				Debug.Log ("PlayerContainer.isValidUser()" + this.PlayerContainer.isValidUser ());
				Controller.SendGameCompleteEvent ();
			}
		}
	}

}
