/*
 * Plays out a pack for the player at Game.PackedPlayerPosition, marking them packed in
 * PlayerContainer and starting the pack animation. For the local player it also hides the table's
 * pack and chaal controls and shows the game limits. One frame later it sends the pack-turn event,
 * only if the user is valid.
 */
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	public class PackState : BaseGameState
	{
		public PackState()
		{
		}

		public override void Enter()
		{
			
			base.Enter();

			Debug.Log ("PackStateEnter");
			StartCoroutine (PackPlayer ());
		}

		public override void Exit()
		{
			base.Exit();

			Debug.Log ("PackStateExit");
		}

		public IEnumerator PackPlayer() {
			int PackPlayerPosition = Game.PackedPlayerPosition;
			// -1 means no player to pack, but the pack-turn event is still sent after the frame.
			if (PackPlayerPosition != -1) {
				PlayerController Player = this.PlayerContainer.Get (PackPlayerPosition);
				Player.PlayerType = PlayerType.PACK;
				Player.ResetCardImages ();
				Player.GetComponent<DisabledState> ().DeActiveState ();
				this.PlayerContainer.PackPlayer (PackPlayerPosition);

				if (Player != null) {
					if (Player is MyPlayerController) {

						Player.HideSeeCardsButton ();
						Player.HideSeeCardsobject ();
						Player.ShowPackObject ();
						Player.StartPackCardAnimation ();

						// Hide pack and chaal views
						TableController.HidePackButton ();
						TableController.HideChaalAmountView();
						TableController.HideChaalButton();
						TableController.ShowGameLimitView (Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
					} else {
						Player.HideSeeCardsobject ();
						Player.ShowPackObject ();
						Player.StartPackCardAnimation ();
					}
				}
			}

			// Waits one frame so the pack animation has started before the controller is told.
			yield return null;

			// For pack event animation is separate, so after animation it call controller pack event
			if (this.PlayerContainer.isValidUser ()) {
				Controller.SendPackTurnEvent ();
			}
		}
	}

}
