/*
 * Sets up the table for a new hand: shows the betting limits and pot, places each seat's cards,
 * then plays the boot collection and dealing animation before enabling turn controls. Enter
 * prepares the blind-stage UI, and Set must be called afterwards with the server's per-seat cards
 * to start the PlayDistributeCardAnimation coroutine. That coroutine charges every active player
 * the boot amount, moves the chips, animates the pot total, deals three cards per player one at a
 * time and records the pot in Game. When the local client passes isValidUser, it then tells the
 * controller to send the start-game event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
namespace AssemblyCSharp
{
    public class SetDealerCardsState: BaseGameState
    {
	    public const string INITIAL_AMOUNT = "SetDealerCardsState.InitialAmount";
		
		public SetDealerCardsState(){
   
        }
    
        public override void Enter() 
		{
            base.Enter();
			
			Debug.Log("SetDealerCardsStateEnter");
			
			var temp = new PlayerController();
			temp.ChaalType = (int)model.ChaalType.BLIND;
			// At the start of a hand everyone plays blind, so the chaal button is labelled
			// "Blind".
			this.TableController.SetChaalButtonText("Blind");

			this.TableController.PotPanel.startShowPotAnimation();

			this.TableController.ShowFooterview();

			this.TableController.ShowGameLimitView(Game.MaxBlind, Game.MaxChaal, Game.BootAmount, Game.MaxPot);
        }
		
		public override void Exit()
		{
			base.Exit();
			
			Debug.Log("SetDealerCardsStateExit");

			this.TableController.HideGameLimitView();
		}	
		
		/// <summary>
		/// Marks the dealer seat if a player sits at Game.DealerPos, then gives each listed seat
		/// both its visible and its final cards. Dealing starts as a coroutine that this method
		/// does not wait for.
		/// </summary>
		public void Set(List<GameCards> gameCards)
		{
			var DealerController = this.PlayerContainer.Get(Game.DealerPos);
			if(DealerController != null)
			{
				DealerController.SetDealer(true);
			}
			
			foreach(var seatCards in gameCards)
			{
				this.PlayerContainer.Get(seatCards.Possition).SetCards(seatCards.Cards);
				this.PlayerContainer.Get(seatCards.Possition).SetFinalCards(seatCards.FinalCards);
			}

			// In HUKUM games the shared hukum card is taken from the first entry, so the list must
			// not be empty in that mode.
			if(GameType == GameType.HUKUM)
			{
				this.TableController.ShowHukumCard();
				this.TableController.SetHukumCardImage(gameCards[0].HukumCard);
			}
			
			// Started without waiting, so Set returns before any cards are dealt.
			StartCoroutine(PlayDistributeCardAnimation());
		}
		
		/// <summary>
		/// Works on the set of active players taken when the coroutine starts, after a three second
		/// pause. For each player it takes Game.BootAmount from the score and sends a chip
		/// animation to the pot.
		/// </summary>
		private IEnumerator PlayDistributeCardAnimation()
		{
            List<PlayerController> Players = this.PlayerContainer.GetActivePlayers();
            yield return new WaitForSeconds(3f);
            for (int i = 0; i < Players.Count; i++)
            {
                decimal Score = Players[i].GetScore();
                decimal ModifiedScore = Score - Game.BootAmount;
                Players[i].SetScore(ModifiedScore);
                // Chip moves for every player except the last run in parallel. Only the last one
                // is awaited, so the pot text animates once the final chips arrive.
                if(i == Players.Count - 1)
                {
                    yield return StartCoroutine(Players[i].MoveChaalView(Game.BootAmount));
                }
                else
                {
                    StartCoroutine(Players[i].MoveChaalView(Game.BootAmount));
                }
            }

            this.TableController.PotPanel.ShowPot();
            // The pot shows boot times player count. For example, four players with a boot of 10
            // give a pot of 40.
            yield return StartCoroutine(this.TableController.AnimateTextSet(Convert.ToDecimal(Game.BootAmount * Players.Count), true));
            foreach (PlayerController Player in Players)
            {
                Player.ShowCardsPanel();
                Player.HideCards();
            }

            this.TableController.HideGameLimitView();
            // Deals three rounds (k = 0, 1, 2). In each round every player receives card k in seat
            // order, and each move is awaited, so four players give twelve card animations one
            // after another.
            for (int k = 0; k <= 2; k++)
            {
                for (int j = 0; j < Players.Count; j++)
                {
                    PlayerController Player = Players[j];
                    yield return StartCoroutine(Players[j].MoveCard(k));
                }
            }
            // Sets the chips on the table to the collected boot total rather than adding to the
            // previous value.
            Game.SetChipsOnTable(Convert.ToDecimal(Game.BootAmount * Players.Count));
			
			Debug.Log("14!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            this.TableController.ShowFooterview();
            this.TableController.ShowChatButton();
            this.TableController.ShowPackButton();
            this.TableController.ShowChaalButton();
            foreach(PlayerController Single in Players)
            {
                // Only the local player's controller gets the see-cards button; every player's
                // state indicator is shown.
                if (Single is MyPlayerController) { Single.ShowSeeCardsButton(); }
                Single.ShowState();
            }

            // Only a client that passes isValidUser sends the start-game event, so one client can
            // trigger the next step for the table.
            if (this.PlayerContainer.isValidUser())
            {
          
                Controller.SendStartGameEvent();
            }
        }
    }
}
