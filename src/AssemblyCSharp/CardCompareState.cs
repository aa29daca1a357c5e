/*
 * On entry it waits one frame, then clears each active player's state label and starts their
 * card-reveal animation. After two seconds it hands control to WinnerState through the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{

	public class CardCompareState : BaseGameState
	{

		public const string WINNER_DECLATED_EVENT = "CardCompareState:WinnerDeclatedEvent";




		public CardCompareState(){

		}

		public override void Enter(){
			base.Enter ();
			StartCoroutine (CompareCards ());

		}

		public override void Exit() {
			base.Exit();

		}
        IEnumerator CompareCards() {
            // The coroutine first runs after Enter returns, so Transition has finished before any
            // player is touched.
            yield return null;
            List<PlayerController> ActivePlayers = this.PlayerContainer.GetActivePlayers ( );

            foreach ( PlayerController Player in ActivePlayers ) {
                Player.HideState ( );
				Player.StartSeeCardAnimation ( );
            }
			yield return new WaitForSeconds(2);
			Controller.ChangeState<WinnerState>();
        }
        

	}

}
