/*
 * Holds the table idle between hands. Enter resets the container, table, game and every seat to
 * blank, hides the table widgets and shows the game mode. On private tables it shows the invite
 * panel with a code taken from the room name. Only the local player's seat is shown again, filled
 * from the locally stored profile, beside a "Please Wait..." message. Exit hides that message and
 * the local seat.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class HiddenState : BaseGameState
	{
		


		public HiddenState()
		{

		}

		public override void Enter(){
			base.Enter ();
			Debug.Log ( "HiddenStateEnter" );
			this.PlayerContainer.Reset ( );
			this.TableController.Reset ( );
			this.Game.Reset ( );
			this.TableController.HideNextGameMessage ( );
			this.TableController.HideFooterView ( );
			this.TableController.HideHukumCard ( );
			this.TableController.HideChatViews ( );
			this.TableController.HideSideShowFrom ( );
            this.TableController.HideSideShowTo ( );
			this.TableController.HideHammerView ( );
            this.TableController.ResetCheckboxs ( );
            this.TableController.PotPanel.Reset ( );
            this.TableController.PotPanel.HidePot ( );
            this.TableController.HideAnimPot ( );
			this.TableController.HideNextGameGuestMessage ();
			this.TableController.ShowGameMode ();
			this.TableController.HideRings ();
			// The invite code is the part after the underscore when the room name splits into
			// exactly two pieces; "abc_1234" gives "1234". A name with no underscore, or with
			// several, leaves the code unset.
			if(GameType == GameType.PRIVATE_TABLE) {
				this.TableController.ShowInvitePannel ( );
				string RoomName = GameController.Instance.RoomName;
				if ( !string.IsNullOrEmpty ( RoomName ) ) {
					string[ ] Words = RoomName.Split ( '_' );
					if ( Words.Length == 2 ) {
						this.TableController.SetInviteCode ( Words [ 1 ] );
					}
				}
			} else {
				this.TableController.HideInvitePannel ( );
			}
            // Every seat, the local one included, is hidden and reset here; the local seat is
            // shown again just below.
            foreach ( PlayerController player in AvailablePlayers ) {
                player.PlayerType = (int)PlayerTypeEnum.BLANK;
				player.GetComponent<DisabledState> ().ActiveState ();
                player.IsBot = false;
                player.HideChaalAmountView ( );
                player.ResetCardImages ( );
                player.StopAnimation ( );
                player.ResetCardAnimator ( );
                player.Hide ( );
                player.ResetPlayerImage ( );
                player.HideHammer ( );
                player.HideWinnerTextImage ( );
                player.ChaalType = (int)model.ChaalType.BLIND;
                player.PreviousChaal = new decimal( -1 );
                player.HideCardsPanel ( );
                player.HideShowView ( );
                player.SetDealer ( false );
                player.HideState ( );
                player.HideWaveView ( );
                player.HideWinnerWheal ( );
				player.HideStarAnim ();
            }

            PlayerController MePlayerController = this.PlayerContainer.GetMePlayer ( );
            PlayerDataModel MeData = PlayerConfig.GetPlayerData ( );
            MePlayerController.Show ( );
            MePlayerController.SetData ( MeData );
			this.TableController.ShowNextGameMessage ();
			this.TableController.SetWaitMessage ( "Please Wait..." );
		}

		/// <summary>
		/// Lets callers replace the wait text while this state is active.
		/// </summary>
		public void SetWaitMessage(string message) {
			this.TableController.SetWaitMessage(message);
		}

		public override void Exit() {
			base.Exit();
			Debug.Log ( "HiddenStateExit" );
			this.TableController.HideNextGameMessage ();
            PlayerController MePlayerController = this.PlayerContainer.GetMePlayer ( );
            MePlayerController.Hide ( );
		}

	}

}
