/*
 * Rebuilds the table view from a GuestGameRecord that lists every seated actor for a hand already
 * in progress. SyncGame works on top of the current view: it sets the seat offset from the local
 * actor, seats each record by its state, loads profiles, restores hand state, and shows the pot
 * and the guest "next game" message. SyncGameForegroundPlayer first wipes every seat back to
 * blank, then applies the same record and also enables the local player's betting controls when
 * that player is active. Both load profiles through SetUserData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{


	public class GuestPlayerJoinState : BaseGameState
	{

		public GuestPlayerJoinState()
		{

		}

		public override void Enter() {
			base.Enter();
		}

        /// <summary>
        /// The local actor's position goes to SetOffset before any seat is added or looked up by
        /// position. If the local actor is not in the record, no offset is set.
        /// </summary>
        public void SyncGame( model.GuestGameRecord gameRecord ) {
            int i = 0;
            int Myid = PhotonNetwork.player.ID;
            List<model.UserData> UserData = gameRecord.UserData;
            
            foreach(model.UserData User in gameRecord.UserData) {
                if(Myid==User.ActorNr) {
                    this.PlayerContainer.SetOffset( User.Position );
                    break;
                }
            }
            // First pass. Each record's PlayerState string, matched exactly, picks the seat kind:
            // "Active", "InActive" (guest) or "Pack". Any other value adds nothing, but the lines
            // below still look the seat up by position.
            for ( i = 0; i < UserData.Count; i++ ) {
                if(UserData[i].ActorDetail.PlayerState.Equals("Active")) {
                    this.PlayerContainer.AddActivePlayer(UserData[i].Position,UserData[i].ActorNr);
                } else if( UserData [ i ].ActorDetail.PlayerState.Equals ( "InActive" ) ) {
                    this.PlayerContainer.AddGuestPlayer( UserData[i].Position, UserData[i].ActorNr);

                } else if( UserData [ i ].ActorDetail.PlayerState.Equals ( "Pack" ) ) {
                    this.PlayerContainer.AddPackPlayer( UserData[i].Position, UserData[i].ActorNr);
                }
                    PlayerController PlayerController = this.PlayerContainer.Get ( UserData [ i ].Position );
                    PlayerController.GlobalPosition = UserData [ i ].Position;
                    PlayerController.PhotonID = UserData [ i ].ActorNr;
                    // A PlayerType of "D" marks the dealer. If several records carry it, the last
                    // one wins.
                    if ( UserData[i].ActorDetail.PlayerType.Equals("D") ) {
                    this.Game.DealerPos = UserData [ i ].Position;
                    }
                    this.PlayerContainer.Get ( UserData [ i ].Position ).Show ( );
                    // The profile is loaded by the actor number inside ActorDetail, while the seat
                    // was added with the record's outer ActorNr.
                    SetUserData ( UserData[i].ActorDetail.ActorNr, this.PlayerContainer.Get ( UserData [ i ].Position ) );
            }
            // Second pass. It runs after every seat from the first pass exists, and restores each
            // player's hand state from its record before setting score visibility and the state
            // label.
            for ( i = 0; i < UserData.Count; i++ ) {
                PlayerController PlayerController = this.PlayerContainer.Get ( UserData [ i ].Position );

                PlayerController.InBackground = UserData [ i ].ActorDetail.IsBackground;


                PlayerController.Show ( );
                PlayerController.RestorePlayer ( UserData [ i ] );
                PlayerController.ShowCardsPanel ( );

                // The local player's score is always shown. Other players' scores are hidden on
                // open, joker, normal and private tables and shown on any other type.
                if(PlayerController is MyPlayerController) {
                    PlayerController.ShowPlayerScore ( );
                } else if ( this.GameType == GameType.OPEN_TABLE || this.GameType == GameType.JOKER_TABLE || this.GameType == GameType.NORMAL_TABLE || this.GameType == GameType.PRIVATE_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                } else {
                    PlayerController.ShowPlayerScore ( );
                }

                // The local seat has its disabled overlay removed instead of showing a state
                // label; every other seat shows its state.
                if(PlayerController is MyPlayerController) {
					PlayerController.GetComponent<DisabledState>().DeActiveState();
                    
                } else {
                    PlayerController.ShowState ( );
                }
            }
            
               
            // Hukum tables take the trump card image from the first record, so in that mode the
            // record list must hold at least one entry.
            if( this.GameType == GameType.HUKUM ) {
                this.TableController.ShowHukumCard ( );
                this.TableController.SetHukumCardImage ( gameRecord.UserData[0].HukumCard );
            }

            // The record's pot value is converted to decimal and stored on the game, then read
            // back to format the label. The label therefore shows the game's stored value.
            this.Game.SetChipsOnTable ( System.Convert.ToDecimal ( gameRecord.CurrentPotValue));
			this.TableController.SetPotChipsValue ( this.Game.GetChipsOnTable ().ToString ());
            this.TableController.PotPanel.ShowPot();
			this.TableController.ShowNextGameGuestMessage ();
			this.TableController.ShowFooterview ();
			this.TableController.ShowChatButton ();
			this.TableController.ShowGameLimitView ( Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot );
        }

         /// <summary>
         /// Unlike SyncGame, this starts from a full reset. The container and every available seat
         /// return to blank before the record is applied, so nothing from the earlier view carries
         /// over.
         /// </summary>
         public void SyncGameForegroundPlayer ( model.GuestGameRecord gameRecord ) {
            int i = 0;
            this.PlayerContainer.Reset ( );
            // These are the same per-seat reset steps as HiddenState.Enter except HideStarAnim.
            // PreviousChaal goes to -1 and the chaal type back to BLIND.
            foreach ( PlayerController player in AvailablePlayers ) {
                player.PlayerType = (int)PlayerTypeEnum.BLANK;
				player.GetComponent<DisabledState>().ActiveState();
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
				player.HideWaveView();
                player.HideWinnerWheal ( );
            }

            int Myid = PhotonNetwork.player.ID;
            foreach(model.UserData User in gameRecord.UserData) {
                if ( Myid == User.ActorNr ) {
                    this.PlayerContainer.SetOffset ( User.Position );
                    break;
                }
            }

            this.Game.SetChipsOnTable ( System.Convert.ToDecimal( gameRecord.CurrentPotValue ) );
			this.TableController.SetPotChipsValue ( this.Game.GetChipsOnTable ().ToString ());
            this.TableController.PotPanel.ShowPot();
            // The guest "next game" message is hidden here, whereas SyncGame shows it.
            this.TableController.HideNextGameGuestMessage ();
            this.TableController.ShowFooterview ();
            this.TableController.ShowChatButton ();


            int MyId = PhotonNetwork.player.ID;
            List<model.UserData> UserData = gameRecord.UserData;
            // A single pass seats each record. For the local actor it also sets up the table
            // controls by state: an active player gets the pack and chaal buttons, both checkboxes
            // and the chaal amount view. An inactive or packed player gets the game limit view.
            for ( i = 0; i < UserData.Count; i++ ) {
                if ( UserData [ i ].ActorDetail.PlayerState.Equals ( "Active" ) ) {
                    this.PlayerContainer.AddActivePlayer ( UserData [ i ].Position, UserData [ i ].ActorNr );
                    if ( UserData [ i ].ActorNr == MyId ) {
                        this.TableController.ShowPackButton();
                        this.TableController.ShowChaalButton();
                        this.TableController.EnablePackChaalCheckbox ();
                        this.TableController.EnableShowCheckbox();
						UnityEngine.Debug.Log("seven!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                            this.TableController.ShowChaalAmountView();
                        

                    }
					

                }
                else if ( UserData [ i ].ActorDetail.PlayerState.Equals ( "InActive" ) ) {
                    this.PlayerContainer.AddGuestPlayer ( UserData [ i ].Position, UserData [ i ].ActorNr );
                    if ( UserData [ i ].ActorNr == MyId ) {
                        this.TableController.ShowGameLimitView ( Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot );
                    }
                }
                else if ( UserData [ i ].ActorDetail.PlayerState.Equals ( "Pack" ) ) {
                    this.PlayerContainer.AddPackPlayer ( UserData [ i ].Position, UserData [ i ].ActorNr );
                    if ( UserData [ i ].ActorNr == MyId ) {
                        this.TableController.ShowGameLimitView ( Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot );
                    }
                }
                // This runs once per record, so the hukum card is set again from the first record
                // each time; the result matches setting it once.
                if ( this.GameType == GameType.HUKUM ) {
                    this.TableController.ShowHukumCard ( );
                    this.TableController.SetHukumCardImage ( gameRecord.UserData[0].HukumCard );
                }
                PlayerController PlayerController = this.PlayerContainer.Get ( UserData [ i ].Position );
                PlayerController.InBackground = UserData [ i ].ActorDetail.IsBackground;
                PlayerController.GlobalPosition = UserData [ i ].Position;
                PlayerController.PhotonID = UserData [ i ].ActorNr;
                if ( UserData [ i ].ActorDetail.PlayerType.Equals ( "D" ) ) {
                    this.Game.DealerPos = UserData [ i ].Position;
                }
                this.PlayerContainer.Get ( UserData [ i ].Position ).Show ( );
                SetUserData ( UserData [ i ].ActorDetail.ActorNr, this.PlayerContainer.Get ( UserData [ i ].Position ) );
            }
            // The second pass restores hand state and applies the same score rule as SyncGame. It
            // shows no cards panel or state labels and leaves the disabled overlays as the reset
            // set them.
            for ( i = 0; i < UserData.Count; i++ ) {
                PlayerController PlayerController = this.PlayerContainer.Get ( UserData [ i ].Position );

                PlayerController.Show ( );
                PlayerController.RestorePlayer ( UserData [ i ] );


                if ( PlayerController is MyPlayerController ) {
                    PlayerController.ShowPlayerScore ( );
                }
                else if ( this.GameType == GameType.OPEN_TABLE || this.GameType == GameType.JOKER_TABLE || this.GameType == GameType.NORMAL_TABLE || this.GameType == GameType.PRIVATE_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                }
                else {
                    PlayerController.ShowPlayerScore ( );
                }
            }

        }

        /// <summary>
        /// Bot IDs, recognised by BotPhotonID.IsBot, all take the single profile JSON in the room
        /// property "BotProperties" and are flagged IsBot. Human actors take the "profile" property
        /// of their Photon player; they are skipped when the player cannot be found or the string
        /// is null or empty.
        /// </summary>
        private void SetUserData ( int PhotonID, PlayerController PlayerController ) {
            if ( BotPhotonID.IsBot ( PhotonID ) ) {
                string PlayerData = ( string )PhotonNetwork.room.customProperties [ "BotProperties" ];
                Debug.Log ( "PlayerDataJsonnnnnnnnnnnnnnnnnnnnnnnnnnnnnn!!!!!!!!!!!!" + PlayerData );

                PlayerDataModel Data = JsonUtility.FromJson<PlayerDataModel> ( PlayerData );
                // Only a successfully parsed profile marks the seat as a bot.
                if ( Data != null ) {
                    PlayerController.SetData ( Data );
                    PlayerController.IsBot = true;
                }
            }
            else {
                PhotonPlayer Player = PhotonPlayer.Find ( PhotonID );
                if ( Player != null ) {
                    ExitGames.Client.Photon.Hashtable props = Player.customProperties;

                    string PlayerData = ( string )props [ "profile" ];
                    Debug.Log ( "Forground Player Data" + PlayerData );
                    if ( !string.IsNullOrEmpty ( PlayerData ) ) {
                        PlayerDataModel Data = JsonUtility.FromJson<PlayerDataModel> ( PlayerData );
                        PlayerController.SetData ( Data );

                    }
                }
            }
        }
    }

}
