/*
 * Runs the table screen of a card game round. It shows and hides the betting buttons, chat
 * bubbles, limit panel, side-show views and invite panel, and turns button clicks into
 * notifications posted under the string constants; the chaal click carries the current stake. The
 * plus and minus buttons move the stake between the limits passed to ShowChaalAmountView, and
 * share CurrentChaalAmount, ChaalDiffrence and the two click-disable flags with
 * DecreaseChaalAmount. Coroutines animate the pot total, the pot moving to a seat, hammers, and
 * three ring clones made in Awake that AllRings and DiagonalYelloTranslate both reuse. A withdraw
 * popup checks the typed amount against the stored player balance and then sends a withdrawal
 * request through PhotonManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace AssemblyCSharp
{

    public class TableController : MonoBehaviour
    {
        /// <summary>
        /// Starts true and is set true again only by the three-argument ShowChaalAmountView; the
        /// plus handler clears it on its first press, so the Temp values below are captured once
        /// per shown view.
        /// </summary>
        bool FirstPlusPress = true;


        /// <summary>
        /// Snapshots taken at the first plus press: the stake before the press, its double, and the
        /// double again; the plus handler compares TempIncrement with twice TempCurrentAmount to
        /// decide whether to grey the plus button.
        /// </summary>
        decimal TempCurrentAmount;
        decimal TempIncrement;
        decimal TempDouble;


        //Withdrawl Panel
        [Header("Withdrawl Panel")]
        public GameObject WithdrawPopup;
        public GameObject InfoPopup;
        public Button Withdraw;
        public Button Cancel;
        public Button Ok;
        public Button InfoPopupExit;
        public InputField InputFieldAmount;
        public InputField InputFieldPaytmNo;
        /// <summary>
        /// Raw text read from the two input fields in CloseWithdrawPopup; the amount string is sent
        /// as typed, not as the parsed number.
        /// </summary>
        string WithdrawAmount;
        string PaytmNo;
        public Text MsgText;


        /// <summary>
        /// Assigned only in Start, so any code that reads it before this component's Start has run
        /// finds it unset.
        /// </summary>
        public static TableController Instance;

        /// <summary>
        /// Notification names posted by the click handlers in init and by SideShowProgressTo;
        /// listeners subscribe by these exact strings, so changing a value breaks the match.
        /// </summary>
        public const string CHAAL_BUTTON_CLICK = "TableController.ChaalButtonClick";
        public const string PACK_BUTTON_CLICK = "TableController.PackButtonClick";
        public const string SHOW_BUTTON_CLICK = "TableController.ShowButtonClick";
        public const string SIDE_SHOW_ACCEPT = "TableController.SideShowAccept";
        public const string SIDE_SHOW_REJECT = "TableController.SideshowReject";
        public const string SIDE_SHOW_TIME_UP = "TableController.SideShowTimeUp";
        public const string HAMMER_CLICK = "TableController.HammerClick";

        public LoginOverlay Overlay;

        public Text TableChips;
        /// <summary>
        /// Numeric pot behind the TableChips text; AnimateTextSet adds to it and AnimatePot shows
        /// it on the moving copy of the pot.
        /// </summary>
        decimal TableChipsValue;
        /// <summary>
        /// One bubble per seat; ShowMessage maps local positions 0 to 6 onto these seven fields in
        /// order.
        /// </summary>
        public ChatView ChatView0;
        public ChatView ChatView1;
        public ChatView ChatView2;
        public ChatView ChatView3;
        public ChatView ChatView4;
        public ChatView ChatView5;
        public ChatView ChatView6;
        public GameObject FooterView;
        public GameObject GameLimitView;
        public Text MaxBlindText;
        public Text MaxChaalText;
        public Text BootAmountText;
        public Text MaxPotText;

        public Button PackButton;
        public Button ChaalButton;
        public Text ChaalButtonText;
        public GameObject ChaalAmountView;

        public Button PlusAmountButton;
        public Button MinusAmountButton;
        public Text ChaalAmountText;

        public Button ShowButton;
        public Text ShowButtonText;

        public ImageCheck ImageCheckChaal;
        public ImageCheck ImageCheckPack;
        public ImageCheck ImageCheckShow;

        public Image HukumCard;

        public Button ChatButton;


        public GameObject NextGameWaitMessageGuest;

        public GameObject SideShowToView;
        public Button SideAccept;
        public Button SideShowReject;
        public Image SideShowToProgress;

        public GameObject SideShowFromView;
        public Image SideShowFromProgress;

        public Button HammerViewButton;
        public Text HammerCountText;

        public PotPanel PotPanel;
        public GameObject AnimPotPanel;

        public GameObject InvitePanel;
        public Text InviteNumberText;
        public Button InviteButton;

        public GameObject NextGameMessage;

        public GameObject SideShowRingPrefab;
        /// <summary>
        /// Three clones created in Awake and reused by every ring animation; DiagonalYelloTranslate
        /// indexes 0, 1 and 2 directly, so the array must keep at least three entries.
        /// </summary>
        GameObject[] Rings = new GameObject[3];
   

        public GameObject GameType;

        public Sprite PlusSprite;
        public Sprite MinusSprite;

        public Sprite PlusSpriteGrey;
        public Sprite MinusSpriteGrey;

        /// <summary>
        /// Set by the three-argument ShowChaalAmountView and changed by the plus and minus
        /// handlers; CurrentChaalAmount is the value sent with a chaal click.
        /// </summary>
        decimal MaxChaalAmount;
        decimal MinChaalAmount;
        decimal CurrentChaalAmount;
        /// <summary>
        /// Starts true, so the plus button does nothing until a ShowChaalAmountView call clears it;
        /// the minus flag starts false.
        /// </summary>
        bool MaxClickDisable = true;
        bool MinClickDisable;
        /// <summary>
        /// How much a doubling was cut short by the maximum, or 0 when it was not. With a stake of
        /// 30 and a maximum of 40 it becomes 10, and the minus handler subtracts it to return to
        /// 30.
        /// </summary>
        decimal ChaalDiffrence = 0;


        public NativeShare nativeShare;


        /// <summary>
        /// Awake runs before this, so the game button handlers from init are already attached when
        /// the singleton and the withdraw popup listeners are set up here.
        /// </summary>
        void Start()
        {
            Instance = this;
            Withdraw.onClick.AddListener(WithdrawProcess);
            Cancel.onClick.AddListener(CancelWithdrawPopup);
            Ok.onClick.AddListener(CloseWithdrawPopup);
            InfoPopupExit.onClick.AddListener(CloseInfoPopup);
        }



        /// <summary>
        /// Records in PlayerPrefs that the withdraw flow was opened from this script before the
        /// popup is shown.
        /// </summary>
        public void WithdrawProcess()
        {
            PlayerPrefs.SetString("WITHDRAW_FROM_SCRIPT", "TableController");
            WithdrawPopup.SetActive(true);
        }

        public void CancelWithdrawPopup()
        {
            WithdrawPopup.SetActive(false);
        }

        public void CloseWithdrawPopup()
        {
            var userdata = PlayerConfig.GetPlayerData();
            String total = userdata.Score;
            String userId = userdata.UserID;

            WithdrawAmount = InputFieldAmount.text.ToString();
            PaytmNo = InputFieldPaytmNo.text.ToString();
            // An empty or non-numeric amount counts as 0, so it gets the minimum's message.
            double.TryParse(WithdrawAmount, out double Amount);

            if (Convert.ToDouble(total) <= Amount)
            {
                InfoPopup.SetActive(true);
                MsgText.text = "Withdrawn Amount must be less than Available Amount";

                return;
            }
            // This check runs after the balance check. An amount at or above the balance therefore
            // shows the balance message even when it is also under 500.
            if (Amount < 500)
            {
                InfoPopup.SetActive(true);
                MsgText.text = "Minimum Withdrawl Amount is 500 Chips";
                return;
            }
            
                // The request is sent only when the balance is strictly greater than the amount,
                // which the checks above leave.
                if (Convert.ToDouble(total) > Amount)
            {
                // The popup closes only on this path, where the request is actually sent.
                WithdrawPopup.SetActive(false);
                Dictionary<string, string> Events = new Dictionary<string, string>();
                Events.Add("UserId", userId);
                Events.Add("Coins", WithdrawAmount);
                Events.Add("MobileNo", PaytmNo);

                // The request carries UserId, Coins as the typed text, and MobileNo as the typed
                // number.
                PhotonManager.Instance.WebRPC("withdrawalrequest", Events);
            }
           
        }

        public void CloseInfoPopup()
        {
            InfoPopup.SetActive(false);
        }

        /// <summary>
        /// init attaches the button handlers. Each ring clone is then created without a parent;
        /// RingAnim and moveBorderDiagonal place and parent it when it is first used.
        /// </summary>
        void Awake()
        {
            init();
            for (int i = 0; i < Rings.Length; i++)
            {
                GameObject Clone = Instantiate(SideShowRingPrefab);
                Rings[i] = Clone;
            }
        }

        public void ShowRings()
        {
            foreach (GameObject ring in Rings)
            {
                ring.SetActive(true);
            }
        }

        public void HideRings()
        {
            foreach (GameObject ring in Rings)
            {
                ring.SetActive(false);
            }
        }

        public void HideHukumCard()
        {
            HukumCard.gameObject.SetActive(false);
        }

        public void ShowHukumCard()
        {
            HukumCard.gameObject.SetActive(true);
        }

        /// <summary>
        /// Loads the sprite from the Resources path "cards/" followed by the number; if no asset
        /// exists there, Resources.Load returns null and the card image loses its sprite.
        /// </summary>
        public void SetHukumCardImage(int CardNumber)
        {
            HukumCard.sprite = Resources.Load<Sprite>("cards/" + CardNumber);
        }

        public void ShowProgress()
        {
            Overlay.ShowProgres();
        }

        public void HideProgress()
        {
            Overlay.HideProgress();
        }

        public void LoadGameMenuScene()
        {
            SceneManager.LoadScene("choose_scene");
        }

        /// <summary>
        /// Clears both the shown and the stored values of the stake and the pot, then removes the
        /// per-player turn components.
        /// </summary>
        public void Reset()
        {
            ChaalAmountText.text = "0";
            CurrentChaalAmount = 0;
            TableChips.text = "0";
            TableChipsValue = 0;

            ResetComponents();
        }

        /// <summary>
        /// Destroys the first component of each of the six turn-state types found on this
        /// GameObject. Unity carries out Destroy at the end of the frame, so a GetComponent call
        /// later in the same frame can still find them.
        /// </summary>
        public void ResetComponents()
        {
            Player1TurnState p1 = GetComponent<Player1TurnState>();
            if (p1 != null)
            {
                Destroy(p1);
            }
            Player2TurnState p2 = GetComponent<Player2TurnState>();
            if (p2 != null)
            {
                Destroy(p2);
            }
            Player3TurnState p3 = GetComponent<Player3TurnState>();
            if (p3 != null)
            {
                Destroy(p3);
            }
            Player4TurnState p4 = GetComponent<Player4TurnState>();
            if (p4 != null)
            {
                Destroy(p4);
            }
            Player5TurnState p5 = GetComponent<Player5TurnState>();
            if (p5 != null)
            {
                Destroy(p5);
            }

            Player6TurnState p6 = GetComponent<Player6TurnState>();
            if (p6 != null)
            {
                Destroy(p6);
            }
        }

        public decimal GetCurrentChaal()
        {
            return CurrentChaalAmount;
        }

        /// <summary>
        /// Shows the footer and hides the chat, pack, limit, chaal and show controls together.
        /// </summary>
        public void ShowFooterview()
        {
            Debug.Log("ShowFooterview!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            FooterView.SetActive(true);
            HideChatButton();
            HidePackButton();
            HideGameLimitView();
            HideChaalButton();
            HideShowButton();
        }

        public void HideFooterView()
        {
            FooterView.SetActive(false);
        }

        public void HideChatViews()
        {
            ChatView0.Hide();
            ChatView1.Hide();
            ChatView2.Hide();
            ChatView3.Hide();
            ChatView4.Hide();
            ChatView5.Hide();
            ChatView6.Hide();
        }

        /// <summary>
        /// Shows only the bubble for the given seat and leaves the other bubbles as they are;
        /// positions outside 0 to 6 match no case and are ignored.
        /// </summary>
        public void ShowMessage(int LocalPosition, string Message)
        {
            switch (LocalPosition)
            {
                case 0:
                    ChatView0.Show(Message);
                    break;
                case 1:
                    ChatView1.Show(Message);
                    break;
                case 2:
                    ChatView2.Show(Message);
                    break;
                case 3:
                    ChatView3.Show(Message);
                    break;
                case 4:
                    ChatView4.Show(Message);
                    break;
                case 5:
                    ChatView5.Show(Message);
                    break;
                case 6:
                    ChatView6.Show(Message);
                    break;
            }

        }

        /// <summary>
        /// A value of -1 for the chaal limit or the pot shows "No limit"; the blind limit and the
        /// boot amount are always formatted as coins.
        /// </summary>
        public void ShowGameLimitView(decimal MaxBlindLimit, decimal MaxChaalLimit, long BootAmount, decimal MaxPot)
        {

            GameLimitView.SetActive(true);
            if (MaxChaalLimit == -1)
            {
                MaxChaalText.text = "No limit";
            }
            else
            {
                MaxChaalText.text = CommonUtils.getCoinsInWord(MaxChaalLimit);
            }
            if (MaxPot == -1)
            {
                MaxPotText.text = "No limit";
            }
            else
            {
                MaxPotText.text = CommonUtils.getCoinsInWord(MaxPot);
            }
            MaxBlindText.text = CommonUtils.getCoinsInWord(MaxBlindLimit);

            BootAmountText.text = CommonUtils.getCoinsInWord(BootAmount);

        }

        public void HideGameLimitView()
        {
            GameLimitView.SetActive(false);
        }

        public void SetChaalButtonText(string Message)
        {
            ChaalButtonText.text = Message;
        }

        public void ShowChaalButton()
        {
            ChaalButton.gameObject.SetActive(true);
        }

        public void HideChaalButton()
        {
            ChaalButton.gameObject.SetActive(false);
        }

        public void ShowPackButton()
        {
            PackButton.gameObject.SetActive(true);
        }

        public void HidePackButton()
        {
            PackButton.gameObject.SetActive(false);
        }

        public void ShowChatButton()
        {
            ChatButton.gameObject.SetActive(true);
        }

        public void HideChatButton()
        {
            ChatButton.gameObject.SetActive(false);
        }

        public void DisableChaalButton()
        {
            ChaalButton.interactable = false;
        }

        public void EnableChaalButton()
        {
            ChaalButton.interactable = true;
        }

        public void DisableShowButton()
        {
            ShowButton.interactable = false;
        }

        public void EnableShowButton()
        {
            ShowButton.interactable = true;
        }

        public void DisableHammer()
        {
            HammerViewButton.interactable = false;
        }
        public void EnableHammer()
        {
            HammerViewButton.interactable = true;
        }

        /// <summary>
        /// The same button serves both actions; only its label changes, and the click handler posts
        /// SHOW_BUTTON_CLICK in either case.
        /// </summary>
        public void ShowShowButton(bool SideShow)
        {
            if (SideShow)
            {
                ShowButtonText.text = "Side Show";
            }
            else
            {
                ShowButtonText.text = "Show";
            }

            ShowButton.gameObject.SetActive(true);
        }

        public void HideShowButton()
        {
            ShowButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the limits and greys each button whose limit equals the current stake. For
        /// example, with a minimum of 10, a current stake of 10 and a maximum of 80, minus is
        /// greyed and plus is active. Setting FirstPlusPress here makes the next plus press capture
        /// fresh Temp values.
        /// </summary>
        public void ShowChaalAmountView(decimal MaxChal, decimal MinChaal, decimal CurrentChaal)
        {
            Debug.Log("Second!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            FirstPlusPress = true;
            MaxChaalAmount = MaxChal;
            MinChaalAmount = MinChaal;
            CurrentChaalAmount = CurrentChaal;

            if (MinChaal == CurrentChaal)
            {
                MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
                MinClickDisable = true;
            }
            else
            {
                MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
                MinClickDisable = false;
            }

            if (MaxChal == CurrentChaal)
            {
                PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
                MaxClickDisable = true;
            }
            else
            {
                PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
                MaxClickDisable = false;
            }
            ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);
            ChaalAmountView.gameObject.SetActive(true);
        }

        /// <summary>
        /// This overload shows the amount view with both the plus and minus buttons disabled. It
        /// leaves the stored amounts and FirstPlusPress unchanged.
        /// </summary>
        public void ShowChaalAmountView()
        {
            Debug.Log("First!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
            MinClickDisable = true;
            PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
            MaxClickDisable = true;

            ChaalAmountView.gameObject.SetActive(true);
        }

        public void HideChaalAmountView()
        {
            ChaalAmountView.gameObject.SetActive(false);
        }

        public void ShowHammerView()
        {
            HammerViewButton.gameObject.SetActive(true);
        }

        public void HideHammerView()
        {
            HammerViewButton.gameObject.SetActive(false);
        }

        public void SetHammersValue(long HammerCount)
        {
            HammerCountText.text = HammerCount.ToString();
        }

        public void HideInvitePannel()
        {
            InvitePanel.gameObject.SetActive(false);
        }

        public void ShowInvitePannel()
        {
            InvitePanel.gameObject.SetActive(true);
        }

        public void SetInviteCode(string inviteNumber)
        {
            InviteNumberText.text = inviteNumber;
        }

        /// <summary>
        /// Shares a screenshot with whatever invite text is currently shown, so SetInviteCode must
        /// run before this.
        /// </summary>
        public void InviteForPrivateTable()
        {
            string textToPass = InviteNumberText.text;
           
            nativeShare.ShareScreenshotWithText(textToPass);
        }

        /// <summary>
        /// Called from Awake, so every handler is attached once per component, before Start.
        /// </summary>
        void init()
        {

            InviteButton.onClick.AddListener(() => {
                InviteForPrivateTable();
            });

            // While the auto-chaal checkbox is visible, a click toggles that box instead of
            // betting; if the pack box also reports checked afterwards, it is clicked too so the
            // two are not both left checked.
            ChaalButton.onClick.AddListener(() =>
            {
                if (ImageCheckChaal.GetVisibility())
                {
                    ImageCheckChaal.CheckClicked();
                    if (ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked())
                    {
                        ImageCheckPack.CheckClicked();
                    }
                }
                else
                {
                    // The stake goes out as a decimal string, for example "20".
                    this.PostNotification(CHAAL_BUTTON_CLICK, CurrentChaalAmount.ToString());
                }
            });

            // Works like the chaal handler with the two boxes swapped: a visible auto-pack box is
            // toggled and clears a checked chaal box.
            PackButton.onClick.AddListener(() =>
            {
                if (ImageCheckPack.GetVisibility())
                {
                    ImageCheckPack.CheckClicked();
                    if (ImageCheckPack.IsChecked() && ImageCheckChaal.IsChecked())
                    {
                        ImageCheckChaal.CheckClicked();
                    }
                }
                else
                {
                    this.PostNotification(PACK_BUTTON_CLICK);
                }
            });

            // The show checkbox has no link to the chaal or pack boxes, so it toggles on its own.
            ShowButton.onClick.AddListener(() =>
            {
                if (ImageCheckShow.GetVisibility())
                {
                    ImageCheckShow.CheckClicked();
                }
                else
                {
                    this.PostNotification(SHOW_BUTTON_CLICK);
                }
            });

            // Accept and reject play the same sound before posting their notifications.
            SideAccept.onClick.AddListener(() =>
            {
                SoundManager.instance.StartAudioSideShowAcDcSound();
                this.PostNotification(SIDE_SHOW_ACCEPT);
            });
            SideShowReject.onClick.AddListener(() =>
            {
                SoundManager.instance.StartAudioSideShowAcDcSound();
                this.PostNotification(SIDE_SHOW_REJECT);
            });

            HammerViewButton.onClick.AddListener(() =>
            {
                this.PostNotification(HAMMER_CLICK);
            });

            // Doubles the stake, capped at the maximum. For example, with a stake of 10, a maximum
            // of 40 and a minimum of 10, one press makes the stake 20 and enables minus.
            PlusAmountButton.onClick.AddListener(() =>
            {
                if (MaxClickDisable)
                {
                    return;
                }
                SoundManager.instance.StartAudioClickSound();
                decimal CurrentAmount = CurrentChaalAmount;
                decimal MaxLimit = MaxChaalAmount;
                decimal IncrementValue = CurrentAmount * 2;

                // FirstPlusPress is set back to true only in ShowChaalAmountView(decimal, decimal,
                // decimal). The Temp values are therefore captured once per turn, at the first
                // plus press.
                if (FirstPlusPress)
                {
                    TempDouble = 0;
                    TempCurrentAmount = CurrentAmount;
                    TempIncrement = IncrementValue;
                    TempDouble = TempCurrentAmount * 2;
                    Debug.Log("TEMPCURRENT " + TempCurrentAmount);
                    Debug.Log("TEMPINC " + TempIncrement);
                    FirstPlusPress = false;
                }

                // TempIncrement was stored as TempCurrentAmount * 2, so this test holds on every
                // press once the values are captured, and each press greys the plus button;
                // DecreaseChaalAmount turns it back on.
                if (TempIncrement == TempCurrentAmount * 2)
                {
                    MaxClickDisable = true;
                    PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
                }

                // With a stake of 30 and a maximum of 40, the double of 60 is cut to 40, and the
                // 10 that was removed is kept for the minus handler.
                if (IncrementValue > MaxLimit)
                {
                    ChaalDiffrence = MaxLimit - CurrentAmount;
                    IncrementValue = MaxLimit;
                }
                else
                {
                    ChaalDiffrence = 0;
                }

                CurrentChaalAmount = IncrementValue;
                ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);

                if (CurrentChaalAmount == MaxChaalAmount)
                {
                    MaxClickDisable = true;
                    PlusAmountButton.GetComponent<Image>().sprite = PlusSpriteGrey;
                }

                // Any stake above the minimum makes minus usable again.
                if (CurrentChaalAmount > MinChaalAmount)
                {
                    MinClickDisable = false;
                    MinusAmountButton.GetComponent<Image>().sprite = MinusSprite;
                }

            });

            MinusAmountButton.onClick.AddListener(DecreaseChaalAmount);

        }

        public void ResetCheckboxs()
        {
            ImageCheckChaal.Reset();
            ImageCheckPack.Reset();
            ImageCheckShow.Reset();
        }

        /// <summary>
        /// Calls Reset on both boxes before showing them, so each enabling starts from the boxes'
        /// reset state.
        /// </summary>
        public void EnablePackChaalCheckbox()
        {
            ImageCheckChaal.Reset();
            ImageCheckPack.Reset();
            ImageCheckChaal.ToggleVisibility(true);
            ImageCheckPack.ToggleVisibility(true);
        }

        public void DisablePackChaalCheckbox()
        {
            ImageCheckChaal.ToggleVisibility(false);
            ImageCheckPack.ToggleVisibility(false);
        }

        public void EnableShowCheckbox()
        {
            ImageCheckShow.Reset();
            ImageCheckShow.ToggleVisibility(true);
        }

        public void DisableShowCheckbox()
        {
            ImageCheckShow.ToggleVisibility(false);
        }

        /// <summary>
        /// Reports the checkbox state whether or not the box is currently visible.
        /// </summary>
        public bool IsAutoChaal()
        {
            return ImageCheckChaal.IsChecked();
        }

        public bool IsAutoPack()
        {
            return ImageCheckPack.IsChecked();
        }

        public bool IsAutoShow()
        {
            return ImageCheckShow.IsChecked();
        }

        public void ShowSideShowTo()
        {
            SideShowToView.SetActive(true);
        }

        public void HideSideShowTo()
        {
            SideShowToView.SetActive(false);
        }

        public void ShowSideshowFrom()
        {
            SideShowFromView.SetActive(true);
        }

        public void HideSideShowFrom()
        {
            SideShowFromView.SetActive(false);
        }

        public void ShowNextGameGuestMessage()
        {
            NextGameWaitMessageGuest.SetActive(true);
        }

        public void HideNextGameGuestMessage()
        {
            NextGameWaitMessageGuest.SetActive(false);
        }

        /// <summary>
        /// The field named GameType hides the enum of the same name inside this class, so the cases
        /// use the namespace-qualified enum. A type with no case leaves the label unchanged.
        /// </summary>
        public void ShowGameMode()
        {
            GameType type = GameController.Instance.TypeOfGame;
            Text GmeTypeText = GameType.GetComponent<Text>();
            switch (type)
            {
                case AssemblyCSharp.GameType.NORMAL_TABLE:
                    GmeTypeText.text = "Normal";
                    break;
                case AssemblyCSharp.GameType.OPEN_TABLE:
                    GmeTypeText.text = "Open";
                    break;
                case AssemblyCSharp.GameType.JOKER_TABLE:
                    GmeTypeText.text = "Joker";
                    break;
                case AssemblyCSharp.GameType.PRIVATE_TABLE:
                    GmeTypeText.text = "Private";
                    break;
                case AssemblyCSharp.GameType.MUFLIS_TABLE:
                    GmeTypeText.text = "Muflis";
                    break;
                case AssemblyCSharp.GameType.AK47_TABLE:
                    GmeTypeText.text = "AK47";
                    break;
                case AssemblyCSharp.GameType.HUKUM:
                    GmeTypeText.text = "Hukum";
                    break;

            }

        }

        public void ShowNextGameMessage()
        {
            NextGameMessage.SetActive(true);
        }

        public void HideNextGameMessage()
        {
            NextGameMessage.SetActive(false);
        }

        /// <summary>
        /// Needs a Text component on the NextGameMessage object.
        /// </summary>
        public void SetWaitMessage(string message)
        {
            NextGameMessage.GetComponent<Text>().text = message;
        }

        /// <summary>
        /// Fills the bar in 11 steps from 0 to 1, waiting one second after each step. The bar is
        /// full at 10 seconds and SIDE_SHOW_TIME_UP is posted at 11 seconds; stopping the coroutine
        /// first prevents the notification.
        /// </summary>
        public IEnumerator SideShowProgressTo()
        {
            for (int i = 0; i <= 10; i++)
            {
                SideShowToProgress.fillAmount = i / 10.0f;
                yield return new WaitForSeconds(1f);
            }
            this.PostNotification(SIDE_SHOW_TIME_UP);
        }

        /// <summary>
        /// Same timing as SideShowProgressTo, but it posts nothing when it ends.
        /// </summary>
        public IEnumerator SideShowProgressFrom()
        {
            for (int i = 0; i <= 10; i++)
            {
                SideShowFromProgress.fillAmount = i / 10.0f;
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Updates both the text and the stored pot value. Convert.ToDecimal throws on text that is
        /// not a number, and neither value changes in that case.
        /// </summary>
        public void SetPotChipsValue(String Chips)
        {
            TableChips.text = CommonUtils.getCoinsInWord(Convert.ToDecimal(Chips));
            TableChipsValue = Convert.ToDecimal(Chips);
        }

        public void ShowAnimPot()
        {
            AnimPotPanel.SetActive(true);
        }

        public void HideAnimPot()
        {
            AnimPotPanel.SetActive(false);
        }

        /// <summary>
        /// Moves a copy of the pot, showing the stored pot value, from the pot's position to Dest
        /// at 1000 units per second. The real PotPanel stays hidden afterwards; only the copy is
        /// hidden at the end.
        /// </summary>
        public IEnumerator AnimatePot(Vector3 Dest)
        {
            ShowAnimPot();
            PotPanel.HidePot();

            AnimPotPanel.transform.position = PotPanel.gameObject.transform.position;
            AnimPotPanel.GetComponent<PotPanelPlaceholder>().setPotValue(CommonUtils.getCoinsInWord(TableChipsValue));
            // The distance test runs after the yield, so the copy always takes at least one frame.
            // It snaps to Dest once it is within 2 units on both x and y.
            while (true)
            {
                AnimPotPanel.transform.position = Vector3.MoveTowards(AnimPotPanel.transform.position, Dest, Time.deltaTime * 1000);
                yield return null;
                if (Math.Abs(AnimPotPanel.transform.position.x - Dest.x) <= 2)
                {
                    if (Math.Abs(AnimPotPanel.transform.position.y - Dest.y) <= 2)
                    {
                        AnimPotPanel.transform.position = Dest;
                        break;
                    }
                }
            }
            HideAnimPot();
        }

        /// <summary>
        /// Counts the pot text up in about ten frames, then sets the exact total. If
        /// UpdateFromProperty is true, the total is capped at the room's PotValue.
        /// </summary>
        public IEnumerator AnimateTextSet(decimal AddValue, bool UpdateFromProperty = true)
        {
            PotPanel.startChipsAnimation();
            SoundManager.instance.StartAudioTurnCoinSound();
            decimal CurrentValue = TableChipsValue;
            decimal Total = CurrentValue;
            // For an AddValue of 100 the step is 10, and the loop runs for i = 1, 11, …, 91, which
            // is ten frames adding up to 100. For an AddValue below 1 the loop does not run.
            decimal incrementValue = AddValue / 10;
            for (decimal i = 1; i <= AddValue; i += incrementValue)
            {
                Total = Total + incrementValue;
                TableChips.text = CommonUtils.getCoinsInWord(Total);
                yield return null;
            }
            // The final total is recomputed from the stored pot, not from the running total, so
            // any rounding in the steps does not carry over.
            Total = TableChipsValue + AddValue;
            if (UpdateFromProperty)
            {
                // Reads the room's custom property "PotValue", which is expected to be a decimal
                // string; a total of 500 against a room value of 450 stores 450.
                var potValue = (string)PhotonNetwork.room.customProperties["PotValue"];

                var pv = Convert.ToDecimal(potValue);

                if (Total > pv)
                {
                    Total = pv;
                }
            }

            TableChipsValue = Total;
            TableChips.text = CommonUtils.getCoinsInWord(Total);
        }



        /// <summary>
        /// Each pass sends the three rings from SourceRing to TargetRing 0.1 seconds apart. With
        /// Infinite false, the loop stops when CountCheck, which starts at 1, reaches Count, so the
        /// default of 2 gives two passes.
        /// </summary>
        public IEnumerator AllRings(GameObject SourceRing, GameObject TargetRing, bool Infinite = true, int Count = 2)
        {
            int i;
            int CountCheck = 1;
            while (true)
            {
                for (i = 0; i < Rings.Length; i++)
                {
                    // Only the last ring's animation is awaited, so a pass ends after that ring
                    // arrives, and the next pass does not start a ring that is still moving.
                    if (i == Rings.Length - 1)
                    {
                        yield return StartCoroutine(RingAnim(Rings[i], SourceRing, TargetRing));
                    }
                    else
                    {
                        StartCoroutine(RingAnim(Rings[i], SourceRing, TargetRing));
                    }
                    yield return new WaitForSeconds(.1f);
                }

                if (Infinite == false)
                {
                    if (CountCheck == Count)
                    {
                        break;
                    }
                }

                CountCheck++;
                yield return null;
            }
        }

        /// <summary>
        /// The ring takes SourceRing's parent, scale and local rotation, then moves with Lerp using
        /// the elapsed seconds as t, so the trip takes about one second.
        /// </summary>
        IEnumerator RingAnim(GameObject Ring, GameObject SourceRing, GameObject TargetRing)
        {
            Vector3 Source3 = SourceRing.transform.position;
            Vector3 Target3 = TargetRing.transform.position;
            Ring.transform.position = SourceRing.transform.position;
            Ring.transform.parent = SourceRing.transform.parent;
            Ring.transform.localScale = SourceRing.transform.localScale;
            Ring.transform.localRotation = SourceRing.transform.localRotation;
            float StartTime = Time.time;
            while (true)
            {
                float t = (Time.time - StartTime);
                Ring.transform.position = Vector3.Lerp(Source3, Target3, t);
                double TimeValue = Math.Round(t, 1);
                // Ends when t rounds to 1.0 at one decimal place, or when Lerp has already clamped
                // the ring onto the target after a long frame.
                if (Ring.transform.position == Target3 || TimeValue == 1) {
                    Ring.transform.position = Target3;
                    yield break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Moves the source hammer to the target at 1000 units per second and snaps it once it is
        /// within 2 units on x and y. It then puts the source back at its start, hides it and shows
        /// the target hammer.
        /// </summary>
        public IEnumerator HammerAnim(GameObject SourceHammer, GameObject TargetHammer)
        {
            SourceHammer.SetActive(true);

            Vector3 IntialPosition = SourceHammer.transform.position;
            Vector3 target = TargetHammer.transform.position;
            Vector3 Source = SourceHammer.transform.position;
            while (true)
            {
                SourceHammer.transform.position = Vector3.MoveTowards(SourceHammer.transform.position, target, Time.deltaTime * 1000);
                if (Math.Abs(SourceHammer.transform.position.x - target.x) <= 2)
                {
                    if (Math.Abs(SourceHammer.transform.position.y - target.y) <= 2)
                    {
                        SourceHammer.transform.position = target;
                        break;
                    }
                }
                yield return null;
            }
            SourceHammer.transform.position = IntialPosition;
            SourceHammer.SetActive(false);
            TargetHammer.SetActive(true);
        }

        /// <summary>
        /// Each pass starts the three rings about 0.053 seconds apart and then waits 0.4 seconds.
        /// With infinite false, it runs ringsCount + 1 passes, so the default of 0 gives one pass.
        /// </summary>
        public IEnumerator DiagonalYelloTranslate(GameObject source, GameObject target, bool infinite = true, int ringsCount = 0)
        {

            int count = 0;

            while (infinite || count <= ringsCount)
            {
                StartCoroutine(moveBorderDiagonal(Rings[0], source, target, 1f, 0));

                yield return new WaitForSeconds(0.0531f);

                StartCoroutine(moveBorderDiagonal(Rings[1], source, target, 0.9f, 10));

                yield return new WaitForSeconds(0.0531f);

                StartCoroutine(moveBorderDiagonal(Rings[2], source, target, 0.5f, 20));

                yield return new WaitForSeconds(0.4f);

                count++;

            }
        }

        /// <summary>
        /// Puts the ring under this GameObject with worldPositionStays false, so it keeps its local
        /// values; the loop overwrites its position on the first frame anyway. With rate 2.5 the
        /// move takes about 0.4 seconds. Lerp reads both positions each frame, so the ring follows
        /// moving endpoints. The ring spins by angle degrees per frame and its Image alpha is set
        /// to the given value.
        /// </summary>
        IEnumerator moveBorderDiagonal(GameObject ring, GameObject source, GameObject target, float alpha, float angle)
        {

            Transform targetTransfer = target.transform;

            ring.transform.position = source.transform.position;
            ring.transform.rotation = source.transform.rotation;
            ring.transform.SetParent(gameObject.transform, false);


            GameObject clone = ring;

            Color color = clone.GetComponent<Image>().color;
            color.a = alpha;
            clone.GetComponent<Image>().color = color;


            float time = 0.4f;
            float i = 0.0f;
            float rate = 1.0f / time;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                clone.transform.position = Vector3.Lerp(source.transform.position, targetTransfer.position, i);
                clone.transform.Rotate(0, 0, -angle);
                yield return null;
            }


            if (angle == 0)
            {
                yield return new WaitForSeconds(0.1131f);
            }
        }




        /// <summary>
        /// Undoes a capped doubling when ChaalDiffrence is above 0 and otherwise halves the stake.
        /// For example, 40 with a difference of 10 becomes 30, and 20 with no difference becomes
        /// 10. After either step the buttons are re-greyed or re-enabled against the stored limits.
        /// </summary>
        void DecreaseChaalAmount()
        {
            decimal CurrentAmount = 0;
            if (MinClickDisable)
            {
                return;
            }
            SoundManager.instance.StartAudioClickSound();
            decimal NewCurrentAmount = CurrentChaalAmount;
            if (ChaalDiffrence > 0)
            {
                NewCurrentAmount = NewCurrentAmount - ChaalDiffrence;
                CurrentAmount = NewCurrentAmount;
                // Clearing the difference makes the next minus press halve the stake again.
                ChaalDiffrence = 0;
            }
            else
            {
                CurrentAmount = NewCurrentAmount / 2;
            }

            CurrentChaalAmount = CurrentAmount;
            ChaalAmountText.text = CommonUtils.getCoinsInWord(CurrentChaalAmount);

            if (CurrentChaalAmount == MinChaalAmount)
            {
                MinClickDisable = true;
                MinusAmountButton.GetComponent<Image>().sprite = MinusSpriteGrey;
            }

            if (CurrentChaalAmount < MaxChaalAmount)
            {
                MaxClickDisable = false;
                PlusAmountButton.GetComponent<Image>().sprite = PlusSprite;
            }
        }
    }
}
