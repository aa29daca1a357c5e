/*
 * Plays the end-of-hand win sequence for the seat in Game.WinnerPosition, credits the pot to that
 * player, and after two seconds moves the controller to NextGameWaitState. Enter starts the
 * ShowAnim coroutine. Exit stops it and hides the winner wheel. A leaving winner has their star
 * animation hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class WinnerState : BaseGameState
    {
        /// <summary>
        /// Handle kept so Exit can stop the win sequence if the state is left early.
        /// </summary>
        private Coroutine ShowAnimCoroutine;
        public WinnerState()
        {

        }

        public override void Enter()
        {
            base.Enter();
            SoundManager.instance.StartAudioOtherWinnerSound();
            ShowAnimCoroutine = StartCoroutine(ShowAnim());
        }

        public override void Exit()
        {
            base.Exit();
            StopCoroutine(ShowAnimCoroutine);
            int WinnerPosition = Game.WinnerPosition;
            // Exit hides the winner wheel only when a winner exists.
            if (WinnerPosition != -1)
            {
                PlayerController Player = this.PlayerContainer.Get(WinnerPosition);
                Player.HideWinnerWheal();
            }
        }

        public override void PlayerJoin(int PlayerPos, int PhotonID)
        {
            base.PlayerJoin(PlayerPos, PhotonID);
        }

        public override void PlayerLeft(int GlobalPosition)
        {
            int WinnerPosition = Game.WinnerPosition;
            // Only the winner's departure needs cleanup here, and it hides the star animation.
            if (WinnerPosition == GlobalPosition)
            {
                PlayerController Player = this.PlayerContainer.Get(WinnerPosition);
                Player.HideStarAnim();
            }
            base.PlayerLeft(GlobalPosition);
        }


        /// <summary>
        /// The star, wheel, text and white animations start together. The pot move to the winner's
        /// AnimPotDest and the chip drop are awaited in order before the score changes.
        /// </summary>
        IEnumerator ShowAnim()
        {
            int WinnerPosition = Game.WinnerPosition;
            if (WinnerPosition != -1)
            {
                PlayerController Player = this.PlayerContainer.Get(WinnerPosition);
                Player.PlayStarAnim();
                Player.ShowWinnerWheal();
                Player.PlayWinnerTextAnim();
                StartCoroutine(Player.PlayWhiteWinnerAnim());
                yield return StartCoroutine(this.TableController.AnimatePot(Player.AnimPotDest.transform.position));
                yield return StartCoroutine(Player.PlayDropChips());
                decimal PlayerScore = Player.GetScore();
                decimal GameScore = Game.GetChipsOnTable();
                // A negative table total is treated as zero. For example, a score of 500 with 120
                // on the table becomes 620, but with -5 on the table it stays 500.
                if (GameScore < 0)
                {
                    Player.SetScore(0 + PlayerScore);
                }
                else
                {
                    Player.SetScore(GameScore + PlayerScore);
                }
                string GameId = (string)PhotonNetwork.room.customProperties["game_id"];

            }

            // Without a winner (-1), the state only waits the two seconds before moving on.
            yield return new WaitForSeconds(2f);
            Controller.ChangeState<NextGameWaitState>();
        }


        /// <summary>
        /// Only a client that passes isValidUser sends the game-complete event.
        /// </summary>
        public void StartNextGame()
        {
            if (this.PlayerContainer.isValidUser())
            {
                this.Controller.SendGameCompleteEvent();
            }
        }
    }
}
