/*
 * Provides the shared base for the table's game states. On Awake it copies the controller,
 * players, table, player container, game type, game and bot data from the TeenPattiController on
 * the same object, so subclasses reach them directly. Subclasses override Enter, Exit and the two
 * player hooks. PlayerLeft hides and removes a seat. PlayerJoin seats a newly arrived networked
 * player as a guest, using the profile JSON kept in that player's custom properties.
 */
using com.dorrotix.Utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{

    public abstract class BaseGameState : State
    {

        public const string STATE_EXIT = "BaseGameState:Exit";

        public TeenPattiController Controller;

        public List<PlayerController> AvailablePlayers;

        public TableController TableController;

        public PlayerContainer PlayerContainer;

        public GameType GameType;

        public Dictionary<int, PlayerDataModel> BotsData;

        public TeenPattiGame Game;


        /// <summary>
        /// Because GetComponent is used, states must sit on the same GameObject as
        /// TeenPattiController. Each field holds the controller's value at wake time. The list and
        /// dictionary are shared references with the controller, not copies.
        /// </summary>
        private void Awake()
        {
            this.Controller = GetComponent<TeenPattiController>();
            this.AvailablePlayers = this.Controller.AvailablePlayers;
            this.TableController = this.Controller.TableController;
            this.PlayerContainer = this.Controller.PlayerContainer;
            this.GameType = this.Controller.GameType;
            this.Game = this.Controller.Game;
            this.BotsData = this.Controller.Bots;
        }

        public override void Exit()
        {
            base.Exit();
        }

        public virtual void PlayerLeft(int GlobalPosition)
        {
            PlayerController player = PlayerContainer.Get(GlobalPosition);
            // Nothing happens when no player sits at that position.
            if ( player == null) return;
            player.Hide();
            PlayerContainer.RemovePlayer(GlobalPosition);
        }

        public virtual void PlayerJoin( int PlayerPos, int PhotonID ) {
            Debug.Log ( "Player Join".Colored (Colors.darkblue) );
            // A seat is filled only when Photon can find the actor; otherwise the join is only
            // logged.
            PhotonPlayer player = PhotonPlayer.Find ( PhotonID );

            if ( player != null ) {
                Debug.Log ( "PhotonId Id found" );
                this.PlayerContainer.AddGuestPlayer( PlayerPos,PhotonID );

                PlayerController PlayerController = this.PlayerContainer.Get ( PlayerPos );
                // The seat becomes a guest: its disabled overlay is turned off, and its type,
                // position and actor ID are stored on the controller before the profile is
                // applied.
                PlayerController.GetComponent<DisabledState> ().DeActiveState ();
                PlayerController.PlayerType = (int)PlayerTypeEnum.GUEST;
                PlayerController.GlobalPosition = PlayerPos;
                PlayerController.PhotonID = PhotonID;
                ExitGames.Client.Photon.Hashtable props = player.customProperties;

                // The profile JSON sits under the "profile" key. A null or empty string leaves the
                // seat shown with whatever data it already held.
                string PlayerData = ( string )props [ "profile" ];
                Debug.Log ( "PlayerDataJson" + PlayerData );
                this.PlayerContainer.Get ( PlayerPos ).Show ( );
                if ( !string.IsNullOrEmpty ( PlayerData ) ) {
                    PlayerDataModel Data = JsonUtility.FromJson<PlayerDataModel> ( PlayerData );
                    PlayerController.SetData ( Data );

                }

                // The four named table types hide the joining guest's score; any other game type
                // shows it.
                if ( this.GameType == GameType.OPEN_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                }
                else if ( this.GameType == GameType.JOKER_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                }
                else if ( this.GameType == GameType.NORMAL_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                }
                else if ( this.GameType == GameType.PRIVATE_TABLE ) {
                    PlayerController.HidePlayerScore ( );
                }
                else {
                    PlayerController.ShowPlayerScore ( );
                }
            }
            else {
                Debug.Log ( "Photon Id not found" );
            }
           
        }

    }

}
