/*
 * Handles one player's turn. It shows a countdown wave on the seat whose turn Game reports and
 * plays the chip animations for the possible actions. Enter starts the wave coroutine, and Stop
 * halts whichever coroutine handles are set and resets that seat's visuals. Exit calls Stop, and
 * so does each Play method before it animates. PlayChaal, PlayShow, PlaySideShow and PlayHammer
 * share the same bookkeeping. They add the stake to Game's chips on the table, record it as the
 * previous stake and type, deduct it from the current turn player's score, animate the chips and
 * pot text, and then invoke the optional completion callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace AssemblyCSharp
{
    public class TurnBaseState : BaseGameState
    {
        /// <summary>
        /// Notification name posted by WaitForOtherTurnTime after ten seconds.
        /// </summary>
        public const string OTHER_TURN_TIME_COMPLETE = "OtherTurn.TimeComplete";
        Coroutine WaveCoroutine;
        Coroutine BotLogicCoroutine;
        Coroutine NamePlateMoveCoroutine;
        Coroutine RotateCoroutine;
        decimal MaxChaal;
        decimal MinChaal;
        decimal CurrentChaal;
        /// <summary>
        /// Seat whose turn is running, or -1 when Game reports no turn. Stop and the Play methods
        /// use it to find the acting player.
        /// </summary>
        public int PlayerPosition = -1;

        public TurnBaseState()
        {

        }

        public override void Enter()
        {
            base.Enter();
            // Cleared on each entry so Stop never halts a handle left over from an earlier turn.
            BotLogicCoroutine = null;

            Debug.Log("TurnBaseStateEnter");
            int PlayerPos = Game.GetPlayerTurnPosition();
            PlayerPosition = PlayerPos;
            // With no turn position (-1), no wave is shown and Stop skips the per-player cleanup.
            if (PlayerPos != -1)
            {
                
                PlayerController Player = this.PlayerContainer.Get(PlayerPos);
                Player.ShowWaveView();
                // The wave animation runs for the turn time that Game's turn data provides.
                WaveCoroutine = StartCoroutine(Player.RunWaveAnim(Game.PlayerTurnData.Time));
            }
            
        }

        public override void Exit()
        {
            base.Exit();
            Debug.Log("TurnBaseStateExit");
            Stop();
        }

        protected override void AddListeners() 
        {
            base.AddListeners();
            this.AddObserver(this.ChallLimtCross, "MyTurn.ChallLimitCross");
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.RemoveObserver(this.ChallLimtCross, "MyTurn.ChallLimitCross");
        }

        public void ChallLimtCross(object sender, object args)
        {
            
        }

        public override void PlayerLeft(int GlobalPosition) {
            base.PlayerLeft(GlobalPosition);
        }

        IEnumerator WaitForOtherTurnTime()
        {
            yield return new WaitForSeconds(10f);
            this.PostNotification(OTHER_TURN_TIME_COMPLETE);
        }

        /// <summary>
        /// Safe to call repeatedly: each coroutine is stopped only if its handle is set, and
        /// per-player cleanup runs only for a valid turn position.
        /// </summary>
        private void Stop()
        {
            PlayerController Player = null;
            if (this.PlayerPosition != -1)
            {
                Player = this.PlayerContainer.Get(this.PlayerPosition);
                Player.StopAnimation();
                Player.HideWaveView();
            }
            if (BotLogicCoroutine != null)
            {
                StopCoroutine(BotLogicCoroutine);
            }
            if (WaveCoroutine != null)
            {
                StopCoroutine(WaveCoroutine);
            }
            if (NamePlateMoveCoroutine != null)
            {
                StopCoroutine(NamePlateMoveCoroutine);
            }
            if (RotateCoroutine != null)
            {
                StopCoroutine(RotateCoroutine);
            }
            if(Player != null) { Player.ResetBackgroundImage(); }
        }

        /// <summary>
        /// Stops the turn timer before moving chips, so the countdown does not keep running during
        /// the animation. For example, with 100 on the table and a chaal of 20, the table becomes
        /// 120, the player's score drops by 20, and the chip move and pot text finish before the
        /// callback runs.
        /// </summary>
        public IEnumerator PlayChaal(decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null)
        {

            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            Player.ShowChaalAmountView(ChaalValue, ChaalType);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue,true));
            }

            // The callback runs after the awaited animations, and also when the player lookup
            // returned null.
            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Same chip bookkeeping as PlayChaal, but the amount label is shown on the From seat.
        /// After the pot animation, From plays its show animation and is passed ToPlayer.ShowView
        /// to use. The score is still taken from the current turn player.
        /// </summary>
        public IEnumerator PlayShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            PlayerController ToPlayer = this.PlayerContainer.Get(To);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
                yield return StartCoroutine(FromPlayer.ShowViewAnim(ToPlayer.ShowView));
            }

           
            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        /// <summary>
        /// Side-show request: same bookkeeping and chip animation as PlayChaal, with the amount
        /// label on the From seat. The side-show exchange itself is handled by SideShowState.
        /// </summary>
        public IEnumerator PlaySideShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();
            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            Debug.Log("18!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
            }


            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }

        
        /// <summary>
        /// Same steps as PlaySideShow, with the amount label on the From seat.
        /// </summary>
        public IEnumerator PlayHammer(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null)
        {
            Stop();

            decimal ChipsOnTable = Game.GetChipsOnTable();
            ChipsOnTable += ChaalValue;
            Game.SetChipsOnTable(ChipsOnTable);
            Game.PreviousStack = ChaalValue;
            Game.PreviousChaalType = ChaalType;
            Debug.Log("19!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            PlayerController FromPlayer = this.PlayerContainer.Get(From);
            FromPlayer.ShowChaalAmountView(ChaalValue, ChaalType);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            if (Player != null)
            {
                Player.PreviousChaal = ChaalValue;
                decimal PlayerScore = Player.GetScore();
                Player.SetScore(PlayerScore - ChaalValue);
                yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
                yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
            }

            if (ActionFinish != null)
            {
                ActionFinish();
            }
        }



        

        public void SeeCard()
        {
            
        }
    }
}
