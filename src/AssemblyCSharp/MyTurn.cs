/*
 * Runs the turn of the player at Game.GetPlayerTurnPosition() and turns that player's input into
 * controller actions. Enter works out whether a side show (hammer) is on offer, labels the chaal
 * button, gets the chaal range from SetChaalAmount and may fire auto chaal or auto pack. The
 * click, timer and show handlers all check AllowButtonClick and then clear it, so a turn sends at
 * most one such action. The Play* coroutines add the chosen amount to the pot, store it in
 * Game.PreviousStack and Game.PreviousChaalType for the next SetChaalAmount, deduct the player's
 * score and wait for the animations. Exit puts back the controls that Enter and the handlers
 * disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class MyTurn : BaseGameState
	{
		public const string MY_TURN_TIME_COMPLETE = "MyTurn.TimeComplete";
		/// <summary>
		/// Posted by other code to this state. ChallLimtCross handles it and disables chaal, hammer
		/// and show.
		/// </summary>
		public const string MY_TURN_CHALL_LIMIT_CROSS = "MyTurn.ChallLimitCross";


		/// <summary>
		/// Started in Enter and stopped in Stop. Stop checks each handle for null, so it can run
		/// before any of them is set.
		/// </summary>
		private Coroutine WaveCoroutine;
		private Coroutine NamePlateMoveCoroutine;
		private Coroutine RotateCoroutine;

		/// <summary>
		/// Set true on Enter. The first accepted chaal, pack, show, hammer or timeout clears it,
		/// and later clicks in the same turn are then ignored.
		/// </summary>
		private bool AllowButtonClick;
		/// <summary>
		/// True when the show button should send a side show to the previous player rather than a
		/// plain show. ShowEvent reads it.
		/// </summary>
		private bool ForcedSideShow;

		/// <summary>
		/// -1 means no turn position has been taken yet. Stop and Enter skip the per-player work in
		/// that case.
		/// </summary>
		public int PlayerPosition = -1;
		/// <summary>
		/// Updated on Enter, SeeCard and PlayerLeft. ShowEvent and HammerButtonClick use it as the
		/// target position.
		/// </summary>
		private int PreviousPlayerPosition = -1;

		public MyTurn()
		{
		}

		/// <summary>
		/// Not guarded by AllowButtonClick. It only disables controls, and Exit enables them again.
		/// </summary>
		public void ChallLimtCross(object sender, object args) {
			TableController.DisableChaalButton ();
			TableController.DisableHammer ();
			TableController.DisableShowButton ();
		}

		public override void Enter()
		{
			base.Enter();

			Debug.Log("MyTurnEnter!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");		
			SoundManager.instance.vibrate ();	
			AllowButtonClick = true;
			ForcedSideShow = false;


			TableController.DisablePackChaalCheckbox();
			TableController.DisableShowCheckbox();

			// The local variable hides the field, so it is copied into the field on the next line.
			// Stop, the handlers and the Play* coroutines all read the field.
			int PlayerPosition = Game.GetPlayerTurnPosition();
			this.PlayerPosition = PlayerPosition;
			PlayerController firstPlayer = this.PlayerContainer.Get(PlayerPosition);
			int previousPlayerPosition = this.PlayerContainer.FindPreviousPlayer (PlayerPosition);
			this.PreviousPlayerPosition = previousPlayerPosition;
			PlayerController secondPlayer = this.PlayerContainer.Get(previousPlayerPosition);

			firstPlayer.ResetBackgroundImage();

			List<PlayerController> activePlayers = this.PlayerContainer.GetActivePlayers();

			// A side show is offered only with at least three active players, a previous player
			// who is not this player, and both players on seen. Example: 4 active, both seen,
			// gives ForcedSideShow true and shows the hammer view with this player's hammer count.
			if ((activePlayers.Count >= 3) && 
				(previousPlayerPosition != -1) && 
				(previousPlayerPosition != PlayerPosition) && 
				(firstPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) && 
				(secondPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN)) {
				this.ForcedSideShow = true;
				this.TableController.ShowShowButton (true);
				this.TableController.ShowHammerView ();
				this.TableController.SetHammersValue (firstPlayer.Hammers);
			} else {
				this.TableController.HideHammerView ();
			}

			// With two active players the first branch is never taken, so ForcedSideShow stays
			// false and the show button is shown in its plain-show form.
			if (this.PlayerContainer.GetActivePlayers ().Count == 2) {
				this.TableController.ShowShowButton (false);
			}

			if (PlayerPosition != -1) {

				// When auto pack is on, the wave timer is not started, so WaveAnimEnd cannot also
				// pack; AutoPackCoroutine does it.
				if (!this.TableController.IsAutoPack ()) {
					firstPlayer.ShowWaveView ();

					// Running wave animation
					WaveCoroutine = StartCoroutine (firstPlayer.RunWaveAnim (Game.PlayerTurnData.Time));
				}

				// Showing either Chaal or Blind on chaal button
				if (firstPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
					this.TableController.SetChaalButtonText ("Chaal");
				} else if (firstPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
					this.TableController.SetChaalButtonText ("Blind");
				} else {
					// Fallback label for a chaal type that is neither seen nor blind.
					this.TableController.SetChaalButtonText ("Stupid");
				}
			}


			// The chaal type given to SetChaalAmount comes from the player at local index 0, while
			// the score check below uses firstPlayer.
			long MyChaalType = this.PlayerContainer.GetPlayerUsingLocal(0).ChaalType;
			decimal MinChaalValue = new decimal(0);
			decimal MaxChaalValue = new decimal(0);;
			bool CanChaal = true;

			// Calculate max and min chaal
			SetChaalAmount (MyChaalType, PlayerPosition, out MinChaalValue, out MaxChaalValue);

			// Check enough score to play
			decimal PlayerScore = firstPlayer.GetScore();
			// Example: min chaal 10 and score 5 give CanChaal false, which disables chaal, hammer
			// and show further down.
			if (PlayerScore < MinChaalValue) {
				CanChaal = false;
			}
		
			// A blind player past the game's blind limit is sent through the card-see path.
			// CardSeeEvent then recomputes the range as seen.
			if ((firstPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) && Game.MaxBlindLimitCrossed()) {
				this.PostNotification ("PlayerController.CardSee");
			}



			if (this.TableController.IsAutoChaal () && CanChaal == true) {
				// The current chaal goes in as a string because ChaalButtonClick parses its args
				// with Convert.ToDecimal. This clears AllowButtonClick, so a later auto pack click
				// returns without doing anything.
				ChaalButtonClick (null ,this.TableController.GetCurrentChaal()+"");
			}

			if (this.TableController.IsAutoPack ()) {
				// Packs after 0.5 s through the same guarded PackButtonClick.
				StartCoroutine (AutoPackCoroutine());
			}

			if (CanChaal == false) {
				this.TableController.DisableChaalButton ();
				this.TableController.DisableHammer ();
				this.TableController.DisableShowButton ();
			}
				
		}

		public override void Exit()
		{
			base.Exit();

			Debug.Log("MyTurnExit");
			TableController.EnablePackChaalCheckbox();
			TableController.EnableShowCheckbox();
			this.TableController.ShowChaalAmountView ();
			this.TableController.HideShowButton();
			this.TableController.HideHammerView ();
			// Stop runs before the buttons are enabled again, so the wave animation is finished
			// before the next state begins.
			Stop();
			TableController.EnableChaalButton ();
			TableController.EnableHammer ();
			TableController.EnableShowButton ();
		}

		/// <summary>
		/// Every observer added here must be removed in RemoveListeners with the same handler and
		/// notification name.
		/// </summary>
		protected override void AddListeners() {

			base.AddListeners();
			this.AddObserver(this.ChaalButtonClick, "TableController.ChaalButtonClick");
			this.AddObserver(this.WaveAnimEnd, "PlayerController.WaveAnimEnd");
			this.AddObserver(this.CardSeeEvent, "PlayerController.CardSee");

			this.AddObserver(this.PackButtonClick, "TableController.PackButtonClick");
			this.AddObserver(this.ShowEvent, "TableController.ShowButtonClick");

			this.AddObserver(this.HammerButtonClick, "TableController.HammerClick");

			this.AddObserver (this.ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
		}

		protected override void RemoveListeners() {
			base.RemoveListeners();
			this.RemoveObserver(this.ChaalButtonClick, "TableController.ChaalButtonClick");
			this.RemoveObserver(this.WaveAnimEnd, "PlayerController.WaveAnimEnd");
			this.RemoveObserver(this.CardSeeEvent, "PlayerController.CardSee");

			this.RemoveObserver(this.PackButtonClick, "TableController.PackButtonClick");
			this.RemoveObserver(this.ShowEvent, "TableController.ShowButtonClick");
			this.RemoveObserver(this.HammerButtonClick, "TableController.HammerClick");

			this.RemoveObserver (this.ChallLimtCross, MY_TURN_CHALL_LIMIT_CROSS);
		}

		/// <summary>
		/// Repeats Enter's side-show check after the cards are seen, because the player's chaal
		/// type may now be seen. Unlike Enter, it also clears ForcedSideShow when only two players
		/// are active.
		/// </summary>
		public void SeeCard () {
			PlayerController playerController = this.PlayerContainer.Get(PlayerPosition);

			int previousPlayerPosition = this.PlayerContainer.FindPreviousPlayer (PlayerPosition);
			this.PreviousPlayerPosition = previousPlayerPosition;
			PlayerController secondPlayer = this.PlayerContainer.Get(previousPlayerPosition);

			List<PlayerController> activePlayers = this.PlayerContainer.GetActivePlayers();

			if ((activePlayers.Count >= 3) && 
				(previousPlayerPosition != -1) && 
				(previousPlayerPosition != PlayerPosition) && 
				(playerController.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) && 
				(secondPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN)) {
				this.ForcedSideShow = true;
				this.TableController.ShowShowButton (true);
				this.TableController.ShowHammerView ();
				this.TableController.SetHammersValue (playerController.Hammers);
			} else {
				this.TableController.HideHammerView ();
			}

			if (this.PlayerContainer.GetActivePlayers ().Count == 2) {
				this.ForcedSideShow = false;
				this.TableController.ShowShowButton (false);
			}

		}

		/// <summary>
		/// The player who left may have been the previous player, so the previous player and the
		/// side-show offer are worked out again.
		/// </summary>
		public override void PlayerLeft(int GlobalPosition) {
			base.PlayerLeft(GlobalPosition);

			PlayerController playerController = this.PlayerContainer.Get(PlayerPosition);

			int previousPlayerPosition = this.PlayerContainer.FindPreviousPlayer (PlayerPosition);
			this.PreviousPlayerPosition = previousPlayerPosition;
			PlayerController secondPlayer = this.PlayerContainer.Get(previousPlayerPosition);

			List<PlayerController> activePlayers = this.PlayerContainer.GetActivePlayers();

			if ((activePlayers.Count >= 3) && 
				(previousPlayerPosition != -1) && 
				(previousPlayerPosition != PlayerPosition) && 
				(playerController.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) && 
				(secondPlayer.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN)) {
				this.ForcedSideShow = true;
				this.TableController.ShowShowButton (true);
				this.TableController.ShowHammerView ();
				this.TableController.SetHammersValue (playerController.Hammers);
			} else {
				// The new previous player may not be eligible, so the side show offered before goes.
				this.ForcedSideShow = false;
				this.TableController.HideShowButton ();
				this.TableController.HideHammerView ();
			}

			if (this.PlayerContainer.GetActivePlayers ().Count == 2) {
				this.ForcedSideShow = false;
				this.TableController.ShowShowButton (false);
			}

			// With one active player left the turn cannot go on, so the timer and animations are
			// stopped.
			if (this.PlayerContainer.GetActivePlayers ().Count == 1) {
				Stop ();
			}

		}

		/// <summary>
		/// Works out the least and largest chaal for the player at PlayerPosition and shows them on
		/// the table. Each branch sets a stack, caps it at Game.MaxChaal, sets the max to twice the
		/// stack and caps that too. With no limit it raises the max to the player's whole score
		/// when the score is higher, and it lowers the max to the stack when the score lies between
		/// the two.
		/// </summary>
		public void SetChaalAmount(long MyChaalType, int PlayerPosition, out Decimal MinChaalValue, out Decimal MaxChaalValue) {
			PlayerController player = this.PlayerContainer.Get(PlayerPosition);

			bool NoChaalLimit = false;
			long PreviousChaalType = Game.PreviousChaalType;
			decimal PreviousStack = Game.PreviousStack;

			// A chaal value in the current turn data overrides the stack and type stored in Game.
			// Show and side-show statuses count as seen, and an unknown status keeps Game's type.
			// Convert.ToDecimal throws on text that is not numeric.
			string LastChalVal = Game.PlayerTurnData.ChalValue;
			if (!string.IsNullOrEmpty(LastChalVal))
			{
				PreviousStack = Convert.ToDecimal(LastChalVal);

				switch(Game.PlayerTurnData.LastChalStatus) {
				case "blind":
					PreviousChaalType = PlayerDataModel.CHAAL_TYPE_BLIND;
					break;
				case "seen":
					PreviousChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
					break;
				case "show":
					PreviousChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
					break;
				case "side_show":
					PreviousChaalType = PlayerDataModel.CHAAL_TYPE_SEEN;
					break;
				}
			}

			// this is for player score
			decimal playerScore = player.GetScore();

			decimal MinValue = new decimal(0);
			decimal StackAmount = new decimal(0);
			decimal MaxValue = new decimal(0);



			// When MaxChaal is -1 every cap below is skipped, because each cap also needs
			// NoChaalLimit to be false.
			if (Game.MaxChaal == new decimal(-1)) {
				NoChaalLimit = true;
			}


			Debug.Log("MyChaalType "+MyChaalType+" PreviousChaalType "+PreviousChaalType+" PreviousStack "+PreviousStack);

			/*
		 * PreviousChaalType -1, if player is first person to play chaal.
		 * PreviousChaalType 0 -> Blind
		 * PreviousChaalType 1 -> Seen
		 *
		 * PreviousStack is stacked (chaal) amount player using either blind or seen.
		 *
		 * MaxChaal -1 means there is no chaal limit, so the player can chaal up to his/her full score.
		 */
			if (PreviousChaalType == -1) {
				// First chaal of the round. Example: boot 10, MaxChaal 100, score 500 gives stack
				// 10 and max 20. The max is not raised because a limit exists, so the range is min
				// 10, max 20.
				if (MyChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
					StackAmount = Game.BootAmount;
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = 2 * StackAmount;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}
					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					// Example: score 15 with max 20 and stack 10 lowers max to 10. A score of 5 is
					// below the stack and leaves max at 20.
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				} else if (MyChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
					// A seen player playing first pays twice the boot. Example: boot 10 gives
					// stack 20 and max 40 before the caps.
					StackAmount = Game.BootAmount * 2;
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = StackAmount * 2;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}
					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				}
			} else if (PreviousChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
				if (MyChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
					// Blind after blind matches the previous stack.
					StackAmount = PreviousStack;
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = 2 * StackAmount;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}
					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				} else if (MyChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
					// Seen after blind doubles the previous stack. Example: previous 20 gives
					// stack 40 and max 80.
					StackAmount = PreviousStack * 2;
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = StackAmount * 2;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}
					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				}
			} else if (PreviousChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
				if (MyChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
					// Blind after seen halves the previous stack but never goes below this
					// player's own previous chaal, unless that is -1. Example: previous 40 and own
					// previous chaal 25 give stack 25 rather than 20.
					StackAmount = PreviousStack / 2;
					decimal p = player.PreviousChaal;
					if (p != new decimal (-1)) {
						if (StackAmount < p) {
							StackAmount = p;
						}
					}
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = 2 * StackAmount;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}
					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				} else if (MyChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
					// Seen after seen matches the previous stack.
					StackAmount = PreviousStack;
					if (StackAmount > Game.MaxChaal) {
						if (!NoChaalLimit) {
							StackAmount = Game.MaxChaal;
						}
					}
					MaxValue = StackAmount * 2;
					if (MaxValue > Game.MaxChaal) {
						if (!NoChaalLimit) {
							MaxValue = Game.MaxChaal;
						}
					}

					if (playerScore > MaxValue) {
						if (NoChaalLimit) {
							MaxValue = playerScore;
						}
					}
					if (playerScore < MaxValue) {
						if (playerScore >= StackAmount) {
							MaxValue = StackAmount;
						}
					}
					MinValue = StackAmount;
				}
			} else {
				// Unknown
			}

			MinChaalValue = MinValue;
			MaxChaalValue = MaxValue;
			// When the score is below the max, the amount shown is the minimum rather than the
			// max. Example: score 5, min 10, max 20 gives ShowChaalAmountView(10, 10, 10).
			if (playerScore < MaxValue) {
				Debug.Log ("nine!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				TableController.ShowChaalAmountView (MinValue, MinValue, StackAmount);
			} else {
				Debug.Log ("nine!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				TableController.ShowChaalAmountView (MaxValue, MinValue, StackAmount);
			}
		}

		private System.Collections.IEnumerator AutoPackCoroutine () {
			yield return new WaitForSeconds (0.5f);
			this.PackButtonClick (null, null);
		}

		void ChaalButtonClick(object sender, object args) {
			if (!AllowButtonClick){
				return;
			}


			SoundManager.instance.StartAudioClickSound ();
			AllowButtonClick = false;
		
			// Get chaal value from args and start chaal event
			string val = (string)args;
			decimal ChaalValue = Convert.ToDecimal (val);

			PlayerController Player = this.PlayerContainer.Get (PlayerPosition);
			int ChaalType = Player.ChaalType;

			// The chaal type is read from the player at the moment of the click, so a card see
			// earlier in the turn turns the chaal into a seen chaal.
			Controller.PlayChaalOnPlayers(ChaalValue, ChaalType);
		}

		void PackButtonClick(object sender, object args) {
			if (!AllowButtonClick){
				return;
			}

			SoundManager.instance.StartAudioMyPackSound ();

			AllowButtonClick = false;
			Controller.SendPackEvent();
		}

		/// <summary>
		/// Runs when cards are seen, either from the table or posted by Enter. It recomputes the
		/// range with type 1L (seen). Unlike Enter, it judges whether the player can chaal against
		/// the max value.
		/// </summary>
		void CardSeeEvent(object sender, object args) {
			decimal MinChaalValue = new decimal(0);
			decimal MaxChaalValue = new decimal(0);;
			bool CanChaal = true;

			// Calculate max and min chaal
			SetChaalAmount (1L, PlayerPosition, out MinChaalValue, out MaxChaalValue);


			// Check enough score to play
			PlayerController Player = this.PlayerContainer.Get (PlayerPosition);
			decimal PlayerScore = Player.GetScore();
			if (PlayerScore < MaxChaalValue) {
				CanChaal = false;
			}
		
			// Showing either Chaal or Blind on chaal button
			if (PlayerPosition != -1) {
				if (Player.ChaalType == PlayerDataModel.CHAAL_TYPE_SEEN) {
					this.TableController.SetChaalButtonText ("Chaal");
				} else if (Player.ChaalType == PlayerDataModel.CHAAL_TYPE_BLIND) {
					this.TableController.SetChaalButtonText ("Blind");
				} else {
					this.TableController.SetChaalButtonText ("Stupid");
				}
			}

			if (CanChaal == false) {
				this.TableController.DisableChaalButton ();
				this.TableController.DisableHammer ();
				this.TableController.DisableShowButton ();
			}
		
		}

		/// <summary>
		/// When the turn timer animation ends, the player is packed, unless an action was already sent.
		/// </summary>
		void WaveAnimEnd(object sender, object args) {
			if (!AllowButtonClick){
				return;
			}
			AllowButtonClick = false;
			Controller.SendPackEvent();
		}

		void ShowEvent(object sender, object args) {
			
			// The check uses the local player's own slot, not the turn player. A packed local
			// player rejects the side show, and that path does not check AllowButtonClick.
			PlayerController firstPlayer = this.PlayerContainer.Get(this.PlayerContainer.GetMePlayer().GlobalPosition);
			if (firstPlayer.PlayerType != PlayerType.PACK) {
				if (this.AllowButtonClick == false) {
					return;
				}

				SoundManager.instance.StartAudioSimpleShowSound ();
				this.AllowButtonClick = false;

				// GetMe Enough score To Show
				decimal ChaalValue = this.TableController.GetCurrentChaal();

				int FromPosition = PlayerPosition;
				int ToPosition = this.PreviousPlayerPosition;
				int ChaalType = this.PlayerContainer.Get (FromPosition).ChaalType;

				if (ToPosition == -1) {
					Debug.Log ("You failed programmer, Check the condition");
				}

				// ForcedSideShow set by Enter, SeeCard or PlayerLeft decides whether the previous
				// player gets a side show or a plain show.
				if (ForcedSideShow == true) {
					Controller.SideShowPlayer (ChaalValue, ChaalType, FromPosition, ToPosition);
				} else {
					Controller.ShowPlayer (ChaalValue, ChaalType, FromPosition, ToPosition);
				}
			} else {
				Controller.RejectSideShow ();
			}
		}

		void HammerButtonClick(object sender, object args) {
			if (this.AllowButtonClick == false) {
				return;
			}

			SoundManager.instance.StartAudioHammerSound ();

			PlayerController firstPlayer = this.PlayerContainer.Get(PlayerPosition);
			if (firstPlayer != null) {
				long Hammers = firstPlayer.Hammers;
				// A hammer costs 15. Fewer than 15 returns with AllowButtonClick still set, so
				// another action can still be taken.
				if (Hammers < 15) {
					return;
				}
			}

			this.AllowButtonClick = false;

			// Minus hammers from player
			long Hammers2 = firstPlayer.Hammers;
			// The cost is taken off locally before the controller is told. Example: 20 hammers
			// become 5.
			long NewHammers2 = Hammers2 - 15;
			firstPlayer.SetHammers(NewHammers2);

			// GetMe Enough score To Show
			decimal ChaalValue = this.TableController.GetCurrentChaal();
			int ChaalType = this.PlayerContainer.Get(PlayerPosition).ChaalType;


			int FromPosition = PlayerPosition;
			int ToPosition = this.PreviousPlayerPosition;
		
			if (ToPosition == -1) {
				Debug.Log ("You failed programmer, Check the condition");
			}

			Controller.HammerPlayer(ChaalValue, ChaalType, FromPosition, ToPosition);
		}

		/// <summary>
		/// Hides the wave view, stops whichever coroutines have handles and resets the turn
		/// player's background. It runs from Exit, PlayerLeft and each Play* coroutine.
		/// </summary>
		private void Stop() {
			PlayerController firstPlayer = null;
			if (PlayerPosition != -1) {
				firstPlayer = this.PlayerContainer.Get(PlayerPosition);
				firstPlayer.HideWaveView();
			}

			if (WaveCoroutine != null) {
				StopCoroutine(WaveCoroutine);
			}

			if (NamePlateMoveCoroutine != null) {
				StopCoroutine(NamePlateMoveCoroutine);
			}

			if (RotateCoroutine != null) {
				StopCoroutine(RotateCoroutine);
			}

			if (firstPlayer != null) {
				firstPlayer.ResetBackgroundImage();
			}
		}

		// Event Play Controller
		public IEnumerator PlayChaal(decimal ChaalValue, int ChaalType, Delegates.ActionFinish ActionFinish = null) {

			Stop();
		
			// Update Game chips on table
			decimal ChipsOnTable = Game.GetChipsOnTable();
			// Example: pot 100 plus chaal 20 gives 120. The stored stack and type feed the next
			// SetChaalAmount, and PreviousChaal feeds its blind-after-seen floor.
			ChipsOnTable += ChaalValue;
			Game.SetChipsOnTable(ChipsOnTable);
			Game.PreviousStack = ChaalValue;
			Game.PreviousChaalType = ChaalType;

			PlayerController Player = this.PlayerContainer.Get(this.PlayerPosition);
			Player.ShowChaalAmountView (ChaalValue, ChaalType);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal PlayerScore = Player.GetScore();
				// Example: score 500 and chaal 20 leave 480. ActionFinish is called only after the
				// coin and text animations have completed.
				Player.SetScore(PlayerScore - ChaalValue);

				// Start chaal coin moving toward to pot
				yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
				yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
			}

			if (ActionFinish != null) {
				ActionFinish ();
			}
		}

		/// <summary>
		/// Does the same pot and score update as PlayChaal, then plays the show animation from the
		/// From player toward the To player's show view. The score is deducted from the turn
		/// player, not from From.
		/// </summary>
		public IEnumerator PlayShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null) {
		
			Stop();

			// Update Game chips on table
			decimal ChipsOnTable = Game.GetChipsOnTable();
			ChipsOnTable += ChaalValue;
			Game.SetChipsOnTable(ChipsOnTable);
			Game.PreviousStack = ChaalValue;
			Game.PreviousChaalType = ChaalType;

			PlayerController FromPlayer = this.PlayerContainer.Get(From);
			PlayerController ToPlayer = this.PlayerContainer.Get(To);

			Debug.Log ("11!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			FromPlayer.ShowChaalAmountView (ChaalValue, ChaalType);

			PlayerController Player = this.PlayerContainer.Get(this.PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal PlayerScore = Player.GetScore();
				string UserId = PlayerConfig.GetPlayerData().UserID;
				Player.SetScore(PlayerScore - ChaalValue);

				// Start chaal coin moving toward to pot
				yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
				yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
				yield return StartCoroutine(FromPlayer.ShowViewAnim(ToPlayer.ShowView));
			}

			if (ActionFinish != null) {
				ActionFinish ();
			}
		}

		/// <summary>
		/// Has the same steps as PlayChaal, but shows the amount on the From player's view and adds
		/// no show animation.
		/// </summary>
		public IEnumerator PlaySideShow(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null) {

			Stop();

			// Update Game chips on table
			decimal ChipsOnTable = Game.GetChipsOnTable();
			ChipsOnTable += ChaalValue;
			Game.SetChipsOnTable(ChipsOnTable);
			Game.PreviousStack = ChaalValue;
			Game.PreviousChaalType = ChaalType;


			Debug.Log ("12!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			PlayerController FromPlayer = this.PlayerContainer.Get(From);
			FromPlayer.ShowChaalAmountView (ChaalValue, ChaalType);

			PlayerController Player = this.PlayerContainer.Get(this.PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal PlayerScore = Player.GetScore();
				string UserId = PlayerConfig.GetPlayerData().UserID;
				Player.SetScore(PlayerScore - ChaalValue);

				// Start chaal coin moving toward to pot
				yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
				yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
			}

			if (ActionFinish != null) {
				ActionFinish ();
			}
		}


		/// <summary>
		/// Has the same steps as PlaySideShow. The hammer cost was already deducted in
		/// HammerButtonClick.
		/// </summary>
		public IEnumerator PlayHammer(decimal ChaalValue, int ChaalType, int From, int To, Delegates.ActionFinish ActionFinish = null) {

			Stop();

			// Update Game chips on table
			decimal ChipsOnTable = Game.GetChipsOnTable();
			ChipsOnTable += ChaalValue;
			Game.SetChipsOnTable(ChipsOnTable);
			Game.PreviousStack = ChaalValue;
			Game.PreviousChaalType = ChaalType;

			Debug.Log ("13!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			PlayerController FromPlayer = this.PlayerContainer.Get(From);
			FromPlayer.ShowChaalAmountView (ChaalValue, ChaalType);


			PlayerController Player = this.PlayerContainer.Get(this.PlayerPosition);
			if (Player != null) {
				Player.PreviousChaal = ChaalValue;
				decimal PlayerScore = Player.GetScore();
				Player.SetScore(PlayerScore - ChaalValue);

				// Start chaal coin moving toward to pot
				yield return StartCoroutine(Player.MoveChaalView(ChaalValue));
				yield return StartCoroutine(this.TableController.AnimateTextSet(ChaalValue, true));
			}

			if (ActionFinish != null) {
				ActionFinish ();
			}
		}


		/// <summary>
		/// Waits 10 s and then posts MY_TURN_TIME_COMPLETE for any observer of that name.
		/// </summary>
		private IEnumerator WaitForSomething()
		{
			yield return new WaitForSeconds(10);
			// Wait finish
			// Send message to controller
			this.PostNotification(MY_TURN_TIME_COMPLETE);
		}

	}

}
