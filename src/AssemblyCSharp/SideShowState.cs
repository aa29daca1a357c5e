/*
 * Runs a side-show request between two seats, with UI that depends on whether the local player is
 * the requester, the target or a bystander. Enter reads the two positions from Game and starts a
 * progress timer for the involved local player, plus a ring animation between the two seats.
 * Accept, reject and time-up notifications from the table UI are forwarded to the controller. The
 * controller later calls back SideShowAccepted or SideShowRejected. Stop undoes the role-specific
 * UI and halts both coroutines, and it runs on exit, on either rejection path, on acceptance, and
 * when either participant leaves. CompareCards shows both hands to the participants and reports
 * the accepted side-show, or lets the master client pick a winner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
    public class SideShowState : BaseGameState
    {
        /// <summary>
        /// Seat positions of the requester and target, copied from Game in Enter. The value -1
        /// means not yet set.
        /// </summary>
        public int FromPlayerPos = -1;
        public int ToPlayerPos = -1;
        
        /// <summary>
        /// Local player's seat. Enter sets it, and Stop uses it to decide which UI to undo.
        /// </summary>
        public int MyPos = -1;
        

        /// <summary>
        /// Handles kept so Stop can halt the progress timer and the ring animation. Either handle
        /// stays null when its coroutine was never started.
        /// </summary>
        private Coroutine ProgressCoroutine;
        private Coroutine RingsCoroutine;

        public SideShowState()
        {

        }

        public override void Enter()
        {
            Debug.Log("SideShowState Enter!!!!!!!!!!!!!!!");
            base.Enter();
            FromPlayerPos = Game.SideShowFrom;
            ToPlayerPos = Game.SideShowTo;
            MyPos = this.PlayerContainer.GetMyPosition();
            PlayerController From = this.PlayerContainer.Get(FromPlayerPos);
            PlayerController To = this.PlayerContainer.Get(ToPlayerPos);
            if (MyPos == FromPlayerPos)
            {
                this.TableController.ShowSideshowFrom();
                this.ProgressCoroutine = StartCoroutine(this.TableController.SideShowProgressFrom());
            }
            else if (MyPos == ToPlayerPos)
            {
                this.TableController.HideChaalAmountView();
                this.TableController.HidePackButton();
                this.TableController.HideChaalButton();
                this.TableController.ShowSideShowTo();
                this.ProgressCoroutine = StartCoroutine(this.TableController.SideShowProgressTo());
            }
            else
            {

            }


            // Rings are drawn only when both seats resolve to players, so a missing player just
            // skips the animation.
            if (From != null && To != null)
            {
                this.TableController.ShowRings();
                this.RingsCoroutine = StartCoroutine(this.TableController.DiagonalYelloTranslate(From.RingSource, To.RingSource, true, 0));
            }
        }

        public override void Exit()
        {
            base.Exit();
            Stop();
        }

        /// <summary>
        /// Waits three seconds and then rejects, the same way a reject click would.
        /// </summary>
        IEnumerator RejectSideShowByBot()
        {
            yield return new WaitForSeconds(3f);
            RejectSideShowEvent(null, null);
        }

        public override void PlayerLeft(int GlobalPosition)
        {
            // Stops the side-show UI only when a participant leaves. Bystanders leaving do not
            // affect it.
            if (GlobalPosition == FromPlayerPos || GlobalPosition == ToPlayerPos) { Stop(); }
            base.PlayerLeft(GlobalPosition);
        }

        private void Stop()
        {
            Debug.Log("15!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            if (this.ProgressCoroutine != null)
            {
                StopCoroutine(this.ProgressCoroutine);
            }
            // HideRings is tied to the ring handle, so the rings are hidden only when their
            // animation was started.
            if (this.RingsCoroutine != null)
            {
                this.TableController.HideRings();
                StopCoroutine(this.RingsCoroutine);
            }

            if (this.MyPos == this.FromPlayerPos)
            {
                this.TableController.HideSideShowFrom();
            }
            else if (this.MyPos == this.ToPlayerPos)
            {
                this.TableController.HideSideShowTo();

                this.TableController.ShowChaalAmountView();
                this.TableController.ShowChaalButton();
                this.TableController.ShowPackButton();
            }
            else
            {

            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.AddObserver(AcceptSideShowEvent, "TableController.SideShowAccept");
            this.AddObserver(RejectSideShowEvent, "TableController.SideshowReject");
            this.AddObserver(SideShowTimesUpEvent, "TableController.SideShowTimeUp");

        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.RemoveObserver(AcceptSideShowEvent, "TableController.SideShowAccept");
            this.RemoveObserver(RejectSideShowEvent, "TableController.SideshowReject");
            this.RemoveObserver(SideShowTimesUpEvent, "TableController.SideShowTimeUp");
        }

        void AcceptSideShowEvent(object sender, object args)
        {
            Controller.AcceptSideShow();
        }
        /// <summary>
        /// A time-up is treated the same as an explicit reject.
        /// </summary>
        void RejectSideShowEvent(object sender, object args)
        {
            Controller.RejectSideShow();
        }
        void SideShowTimesUpEvent(object sender, object args)
        {
            Controller.RejectSideShow();
        }

        /// <summary>
        /// Called when the side-show is refused. After cleanup, only a client that passes
        /// isValidUser sends the cancel event, so the table can move on.
        /// </summary>
        public void SideShowRejected()
        {
            Stop();
            if (this.PlayerContainer.isValidUser())
            {
                
                this.Controller.SendSideShowCancelEvent();
            }
        }

        /// <summary>
        /// Called when the side-show is accepted. It clears the prompt and timer first, then starts
        /// the card reveal without waiting for it.
        /// </summary>
        public void SideShowAccepted()
        {
            Stop();
            
            StartCoroutine(CompareCards());
        }

        /// <summary>
        /// Folds a seat: it is marked packed in the container, its DisabledState is deactivated,
        /// its type is set to PACK and its card images are reset. The local player also loses
        /// see-cards, pack and chaal controls and sees the game limit view.
        /// </summary>
        private void PackPlayer(int PlayerPosition)
        {
            this.PlayerContainer.PackPlayer(PlayerPosition);
            PlayerController Player = this.PlayerContainer.Get(PlayerPosition);
            Player.GetComponent<DisabledState>().DeActiveState();
            Player.PlayerType = PlayerType.PACK;
            Player.ResetCardImages();
            if (Player != null)
            {
                if (PlayerPosition == MyPos)
                {
                    Player.HideSeeCardsButton();
                    Player.HideSeeCardsobject();
                    Player.ShowPackObject();
                    Player.StartPackCardAnimation();
                    this.TableController.HidePackButton();
                    this.TableController.HideChaalAmountView();
                    this.TableController.HideChaalButton();
                    this.TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
                }
                else
                {
                    Player.HideSeeCardsobject();
                    Player.ShowPackObject();
                    Player.StartPackCardAnimation();
                }
            }
        }

        public delegate void AnimFinishDelegate();
        public delegate void ActionFinish(int WinnerPosition);
        /// <summary>
        /// Both participants see the card animation only when the local player is one of them. Only
        /// the master client builds the two hands, asks CardGenerator.GetWinnerFinal for the winner
        /// and passes the winning position to the callback. Other clients never invoke the
        /// callback.
        /// </summary>
        public IEnumerator CompareCards(ActionFinish ActionFinishInstance)
        {
            yield return null;
            PlayerController FromPlayer = this.PlayerContainer.Get(FromPlayerPos);
            PlayerController ToPlayer = this.PlayerContainer.Get(ToPlayerPos);
            if (FromPlayerPos == MyPos || MyPos == ToPlayerPos)
            {
                FromPlayer.StartSeeCardAnimation();
                ToPlayer.StartSeeCardAnimation();
            }
            if (PhotonNetwork.isMasterClient)
            {
                CardContainer[] PlayerCards = new CardContainer[2];
                PlayerCards[0] = new CardContainer();
                PlayerCards[1] = new CardContainer();
                PlayerCards[0].Cards = FromPlayer.Cards;
                PlayerCards[0].Position = this.PlayerContainer.GetPosUsingPlayer(FromPlayer);
                PlayerCards[1].Cards = ToPlayer.Cards;
                PlayerCards[1].Position = this.PlayerContainer.GetPosUsingPlayer(ToPlayer);
                CardWinner Winner = CardGenerator.GetWinnerFinal(PlayerCards);
                yield return null;
                ActionFinishInstance(Winner.Position);
            }
        }
        /// <summary>
        /// Plays the same reveal for the participants, waits two seconds, and then a client that
        /// passes isValidUser sends the accept event with both positions, so the result is decided
        /// elsewhere.
        /// </summary>
        public IEnumerator CompareCards()
        {
            yield return null;
            PlayerController FromPlayer = this.PlayerContainer.Get(FromPlayerPos);
            PlayerController ToPlayer = this.PlayerContainer.Get(ToPlayerPos);
            if (FromPlayerPos == MyPos || MyPos == ToPlayerPos)
            {
                FromPlayer.StartSeeCardAnimation();
                ToPlayer.StartSeeCardAnimation();
            }
            yield return new WaitForSeconds(2f);
            if (this.PlayerContainer.isValidUser())
            {
                Controller.SendSideShowAcceptEvent(FromPlayerPos, ToPlayerPos);
            }
        }
    }

    
}
