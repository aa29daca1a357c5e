/*
 * Keeps a player's three card images and see-card state in step with game notifications. OnEnable
 * subscribes ShowCardWithNumber to "ShowCardNumber" and OnDisable removes it, while Start makes
 * the see-card button post CARD_SEE. SeeCard and SeeCardJoker hide that button, set ChaalType to
 * the see-card value and start their animations. SetHammers also saves the hammer count through
 * PlayerConfig, and Vibrate and TimeRunningOut pass on to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;


namespace AssemblyCSharp
{
	public class MyPlayerController : PlayerController {

		public const string CARD_SEE = "PlayerController.CardSee";

		void OnEnable() {
			// Paired with the RemoveObserver in OnDisable, so a disabled controller stops getting
			// card-show notifications.
			this.AddObserver(ShowCardWithNumber, "ShowCardNumber");
		}
		void OnDisable() {
			this.RemoveObserver(ShowCardWithNumber, "ShowCardNumber");
		}



		public override void Start ()
		{
			Debug.Log ("MyPlayerController:Start");
			base.Start ();
			// A click only posts CARD_SEE rather than calling SeeCard, and the listener is added
			// after base.Start has run.
			SeeCardButton.onClick.AddListener(() => 
				{
					this.PostNotification(CARD_SEE);
				});

		}

		public override void SeeCard ()
		{
			// Only SeeCard sets CardShowRunning; SeeCardJoker leaves it unchanged.
			CardShowRunning = true;
			HideSeeCardsButton();
			ChaalType =(int)PlayerControllerType.player_control_is_seecard;;
			StartSeeCardAnimation();
		}

		public override void SeeCardJoker ()
		{
			HideSeeCardsButton();
			ChaalType =(int) PlayerControllerType.player_control_is_seecard;;
			StartSeeCardJokerAnimation();

		}

		public void ShowCardWithNumber(object sender, object args)
		{
			//name of the Card
			string Card1TextureName = "cards/" + Cards [0].cardType.ToString() +"_" + Cards[0].cardNumber.ToString();
			string Card2TextureName = "cards/" + Cards [1].cardType.ToString() +"_" + Cards[1].cardNumber.ToString();
			string Card3TextureName = "cards/" + Cards [2].cardType.ToString() +"_" + Cards[2].cardNumber.ToString();
			VLog.d (new string[]{"ShowCardWithNumber","Card1",Card1TextureName,"Card2",Card2TextureName,"Card3",Card3TextureName});
			// Each path is "cards/" + cardType + "_" + cardNumber, and Resources.Load returns null
			// when no sprite exists at that path. Cards must hold at least three entries.
			Card1.sprite =Resources.Load<Sprite>(Card1TextureName);
			Card2.sprite =Resources.Load<Sprite>(Card2TextureName);
			Card3.sprite =Resources.Load<Sprite>(Card3TextureName);
		}
		public override void SetScore(decimal Score)
		{
			base.SetScore (Score);
		}

		public override void SetHammers(long Hammers)
		{
			base.SetHammers (Hammers);
			PlayerDataModel mPlayerData = PlayerConfig.GetPlayerData ();
			// The hammer count is stored as a string, and the saved data is read, changed and then
			// written back.
			mPlayerData.Hammer = Hammers.ToString ();
			PlayerConfig.SavePlayerData (mPlayerData);
		}

		public override void Vibrate()
		{
			SoundManager.instance.vibrate ();
		}

		public override void TimeRunningOut()
		{
			SoundManager.instance.StartAudioTimeUpSound ();
		}
	}
}
