/*
 * Plays the side-show exchange between two seats. Enter reads the from and to positions from the
 * game and starts a coroutine. It shows the rings, runs the ring-travel animation and then the
 * hammer animation. When the local player is one of the two, it also hides their state labels and
 * plays the card reveal. Last it reports the end through the controller. ShowWinner, called with
 * the result, packs the losing side. Exit, or either side leaving, stops the coroutine.
 */
using com.dorrotix.scripts;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{


	public class HammerState : BaseGameState
	{

		/// <summary>
		/// These seat positions are captured on Enter and stay -1 until the first Enter.
		/// </summary>
		int FromPosition = -1;
		int ToPosition = -1;
		int MyPos = -1;
		Coroutine ThrowHammerCoroutine;



		public HammerState()
		{

		}

		public override void Enter(){
			base.Enter ();
			this.FromPosition = this.Game.SideShowFrom;
			this.ToPosition = this.Game.SideShowTo;
			this.MyPos = this.PlayerContainer.GetMyPosition ();

			this.ThrowHammerCoroutine = StartCoroutine (ThrowHammer ());

		}

		public override void Exit() {
			base.Exit();
			// Stopping here keeps the animation coroutine from running on into the next state.
			this.Stop ();
		}

		void Stop()
		{
			if (this.ThrowHammerCoroutine != null) {
				
				this.TableController.HideRings ();
				StopCoroutine (this.ThrowHammerCoroutine);
			}
		}


		public override void PlayerLeft ( int GlobalPosition )
		{
			// The coroutine stops before the base call hides and removes the seat, so it no longer
			// drives that player's objects.
			if (GlobalPosition == this.FromPosition || GlobalPosition == this.ToPosition) {
				this.Stop ();
			}

			base.PlayerLeft (GlobalPosition);
		}


		public void ShowWinner ( int WinnerPosition ) {

			PlayerController FromPlayer = this.PlayerContainer.Get ( FromPosition );
			PlayerController ToPlayer = this.PlayerContainer.Get ( ToPosition );
			if(this.FromPosition== this.MyPos || this.ToPosition== this.MyPos ) {
				FromPlayer.ShowState();
				ToPlayer.ShowState ( );
			}

			// Only a winner matching one of the two sides packs the other side. For example, from
			// 2 and to 5 with winner 5 packs seat 2. Any other position packs nobody.
			if ( WinnerPosition==FromPosition ) {
				PackPlayer ( ToPosition );
			} else if( WinnerPosition == ToPosition ) {
				PackPlayer ( FromPosition );
			}

		}


		public IEnumerator ThrowHammer () {
			this.TableController.ShowRings ( );
			PlayerController FromPlayer = this.PlayerContainer.Get ( FromPosition );
			PlayerController ToPlayer = this.PlayerContainer.Get ( ToPosition );

			yield return StartCoroutine ( this.TableController.DiagonalYelloTranslate ( FromPlayer.RingSource, ToPlayer.RingSource, false, 2 ) );

			yield return StartCoroutine ( this.TableController.HammerAnim ( FromPlayer.HammerObject, ToPlayer.HammerObject ) );

			if ( this.FromPosition == this.MyPos || this.ToPosition == this.MyPos ) {
				FromPlayer.HideState ( );
				ToPlayer.HideState ( );
				FromPlayer.StartSeeCardAnimation ( );
				ToPlayer.StartSeeCardAnimation ( );
			}


			// The end event is sent only after both animations have finished, and only when the
			// container's isValidUser check passes.
			if ( this.PlayerContainer.isValidUser ( ) ) {
				Controller.SendHammerEndEvent ( FromPosition, ToPosition );
			}

		}

		void PackPlayer( int PlayerPosition ) {

			this.PlayerContainer.PackPlayer ( PlayerPosition );
			PlayerController PlayerController = this.PlayerContainer.Get ( PlayerPosition );

            if (PlayerController != null)
            {
                PlayerController.GetComponent<DisabledState> ().DeActiveState ();
                PlayerController.PlayerType = (int)PlayerTypeEnum.PACK;

                // A local loser also loses the see-cards button and the pack and chaal controls,
                // and sees the game limit view. Other seats only switch to the pack visuals.
                if (PlayerPosition == this.MyPos ) {
                    PlayerController.HideSeeCardsButton();
                    PlayerController.HideSeeCardsobject();
                    PlayerController.ShowPackObject();
                    PlayerController.StartPackCardAnimation();
                    this.TableController.HidePackButton();
                    this.TableController.HideChaalAmountView();
                    this.TableController.HideChaalButton();
                    this.TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);

                    
                } else {
                    PlayerController.HideSeeCardsobject();
                    PlayerController.ShowPackObject();
                    PlayerController.StartPackCardAnimation();

                }
            }

		}

	}

}
