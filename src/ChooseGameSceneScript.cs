/*
 * Drives the lobby screen where the player picks a table variant, asks for a withdrawal, and
 * collects bonuses, gifts and referral rewards. Responses arrive as named notifications registered
 * in OnEnable and removed in OnDisable. Each handler casts its payload, updates the saved
 * PlayerDataModel through PlayerConfig and refreshes the header through SetUserProfileData. Game
 * buttons do nothing until ScoreUpdate sets IsEnable. After that they check the chip balance, set
 * the game type on GameController and load the play scene after a half-second delay. Coroutines
 * watch the Photon connection: ReconnectPhoton retries while offline, GetBonus requests user data
 * until bonus timing arrives, and TimeDemo counts down to the next redeem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Facebook.Unity;
using JsonData;
using static JsonData.JsonUtils;
using AssemblyCSharp;

public class ChooseGameSceneScript : BaseScene
{

    //Withdrawl Panel
    [Header("Withdrawl Panel")]
    public GameObject WithdrawPopup;
    /// <summary>
    /// Shown over the withdraw popup to display the validation message written into MsgText.
    /// </summary>
    public GameObject InfoPopup;
    public Button Withdraw, Cancel, Ok, InfoPopupExit;
    public InputField InputFieldAmount, InputFieldPaytmNo;
    /// <summary>
    /// Raw text captured from the two input fields when Ok is pressed; the amount is sent to the
    /// server as typed, not as the parsed number.
    /// </summary>
    string WithdrawAmount, PaytmNo;
    public Text MsgText;
    /// <summary>
    /// Assigned in Start rather than Awake, so it is still null for any code that runs before this
    /// scene's Start.
    /// </summary>
    public static ChooseGameSceneScript Instance;

    //Transaction Panel
    [Header("Transaction Panel")]
    public GameObject TransactionPanel;
    public Button ActivateTransactionButton;
    public Button DeactivateTransactionButton;
    /// <summary>
    /// Overwritten in Start with the low-balance text shown by every chip check in this class.
    /// </summary>
    public string BalanceMsg = string.Empty;

    [Header("Wait Panel")]
    public GameObject WaitPanel;
    /// <summary>
    /// Backdrop shown and hidden together with WaitPanel by ShowWaitText and HideWaitText.
    /// </summary>
    public GameObject PleaseWaitBgLayer;

    /// <summary>
    /// Any val other than 1 disables play and shows the message; within this class only
    /// TeenPattiButton and PrivateTableButton read GameTime, so the other game buttons ignore it.
    /// </summary>
    public void EnableDisableGameSceneButtons(int val,string message)
    {
        if(val ==1)
        {
            WaitForGameStart.gameObject.SetActive(false);
            GameTime = true;
        }
        else
        {
            WaitForGameStart.gameObject.SetActive(true);
            WaitForGameStart.text = message;
            GameTime = false;
        }
    }

    /// <summary>
    /// Animates a cycle of one, two and three dots, one step per second, in the Text on WaitPanel's
    /// second child, so that child must carry a Text component.
    /// </summary>
    public IEnumerator ShowWaitText()
    {
        PleaseWaitBgLayer.SetActive(true);
        WaitPanel.SetActive(true);
        int i = 1;
        // The loop has no exit; HideWaitText only deactivates the panels and leaves this coroutine
        // running.
        while (true)
        {
            string ProgressString = new string('.', i);
            // The counter goes 1, 2, 3 and back to 1, giving ".", "..", "..." and then "." again.
            if (i == 3)
            {
                i = 1;
            }
            else
            {
                i = i + 1;
            }
            WaitPanel.transform.GetChild(1).GetComponent<Text>().text = ProgressString;
            yield return new WaitForSeconds(1);
        }
    }

    public void HideWaitText()
    {
        PleaseWaitBgLayer.SetActive(false);
        WaitPanel.SetActive(false);
    }

    #region EventObserver

    /// <summary>
    /// Every observer added here must be removed with the same handler and name in OnDisable, or a
    /// destroyed scene would still receive notifications.
    /// </summary>
    void OnEnable()
    {
        this.AddObserver(UpdateUserprofileData, UpdateUserData);
        this.AddObserver(PrivateTableDataResponse, PrivateTableData);
        this.AddObserver(EnterCodeData, EnterCodeTableData);
        this.AddObserver(EnterCodeDataResponse, EnterCodeTableResponse);
        this.AddObserver(SendInboxReadStatusData, SendInboxRead);
        this.AddObserver(ReciveInboxResponseData, ReciveInboxResponse);
        this.AddObserver(ShareRefferalCode, RefferalCodeShare);
        this.AddObserver(GetBonusData, GetBonusTime);
        this.AddObserver(GetBonusRedeemData, RedeemBonus);
        this.AddObserver(HideProgress, HIDE_POPUP);
        this.AddObserver(ShowProgress, SHOW_POPUP);



        // This notification name is a literal rather than one of the constants below, so it must
        // match the string posted elsewhere exactly.
        this.AddObserver(ScoreUpdate, "PhotonManager:ScoreReceived");
        this.AddObserver(AddBonusCoin, AddBonusData);
        this.AddObserver(ShowBotNotAvailablePopup, BotNotAvailable);
        this.AddObserver(ShowGiftPopup, OfferData);
        this.AddObserver(ShowMessagePopupIap, ExitToSeen);
        this.AddObserver(SendBeforPurchageData, BeforPurchageClick);
        this.AddObserver(UpdateAvtarImage, UpdateImage);
        this.AddObserver(UpdateUserProfileImage, UpdateImageProfilePic);
        this.AddObserver(GetVideoBonus, VideoBonus);

        this.AddObserver(LoadNextAfterSelect, LoadNext);
    }

    /// <summary>
    /// Mirrors OnEnable entry for entry; deactivating this GameObject, for example through
    /// hideBuyPopup, also unregisters every handler.
    /// </summary>
    void OnDisable()
    {
        this.RemoveObserver(UpdateUserprofileData, UpdateUserData);
        this.RemoveObserver(PrivateTableDataResponse, PrivateTableData);
        this.RemoveObserver(EnterCodeData, EnterCodeTableData);
        this.RemoveObserver(EnterCodeDataResponse, EnterCodeTableResponse);
        this.RemoveObserver(SendInboxReadStatusData, SendInboxRead);
        this.RemoveObserver(ReciveInboxResponseData, ReciveInboxResponse);
        this.RemoveObserver(ShareRefferalCode, RefferalCodeShare);
        this.RemoveObserver(GetBonusData, GetBonusTime);
        this.RemoveObserver(GetBonusRedeemData, RedeemBonus);
        this.RemoveObserver(HideProgress, HIDE_POPUP);
        this.RemoveObserver(ShowProgress, SHOW_POPUP);

        this.RemoveObserver(ScoreUpdate, "PhotonManager:ScoreReceived");
        this.RemoveObserver(AddBonusCoin, AddBonusData);
        this.RemoveObserver(ShowBotNotAvailablePopup, BotNotAvailable);
        this.RemoveObserver(ShowGiftPopup, OfferData);
        this.RemoveObserver(ShowMessagePopupIap, ExitToSeen);
        this.RemoveObserver(SendBeforPurchageData, BeforPurchageClick);
        this.RemoveObserver(UpdateAvtarImage, UpdateImage);
        this.RemoveObserver(UpdateUserProfileImage, UpdateImageProfilePic);
        this.RemoveObserver(GetVideoBonus, VideoBonus);

        this.RemoveObserver(LoadNextAfterSelect, LoadNext);
    }

    /// <summary>
    /// Notification names shared by the posters and the handlers above; changing a value breaks
    /// every sender that uses the old text.
    /// </summary>
    public const string UpdateUserData = "UpdateUserData";
    public const string PrivateTableData = "PrivateTableData";
    public const string EnterCodeTableData = "EnterCodeTableData";
    public const string EnterCodeTableResponse = "EnterCodeTableResponse";
    public const string SendInboxRead = "SendInboxRead";
    public const string ReciveInboxResponse = "ReciveInboxResponse";
    public const string RefferalCodeShare = "RefferalCodeShare";
    public const string GetBonusTime = "GetBonusTime";
    public const string RedeemBonus = "RedeemBonus";
    public const string SHOW_POPUP = "ShowPopup";
    public const string HIDE_POPUP = "HidePopup";
    public const string AddBonusData = "AddBonusData";
    public const string BotNotAvailable = "BotNotAvailable";
    public const string OfferData = "OfferData";
    public const string ExitToSeen = "ExitToSeen";
    public const string BeforPurchageClick = "BeforPurchageClick";
    public const string UpdateImage = "UpdateImage";
    public const string UpdateImageProfilePic = "UpdateImageProfilePic";
    public const string VideoBonus = "VideoBonus";
    public const string LoadNext = "LoadNext";
    #endregion

    #region ButtonDeclaration

    public Button TeenPattiButton;
    public Button OpenTable;
    public Button PrivateTableButton;
    public Button PlatJokerButton;
    public Button PlayVariationButton;
    public LoginOverlay LoginOverlay;
    public BonusOverlay BonusOverlay;
    public Text WaitForGameStart;
    public Image UserImage;
    public Text UserName;
    public Text UserCoin;
    public Text PoketCoin,UserHamer;
    public Button ImagePanel;
    public Button BankPopup;
    public Image ChipsIconImg;
    public Text BonusTimerText;
    /// <summary>
    /// Taken from GameController.Instance in Start and used only for the Facebook login hand-off;
    /// other calls go through GameController.Instance directly.
    /// </summary>
    IGameController GameControllerInstance;
    public Button SettingButton, RateUsButton, InboxButton, BuyCoin, FacebookLoginButton, FreeBounsButton, BonusButton,VipBankButton;

    #endregion

    #region PopupDeclaration

    public ReconnectPopup ReConnectPopup;
    public ChoosePopScript ChoosePopScripts;

    #endregion

    #region FBVariable

    public FBController FBController;
    /// <summary>
    /// Captured from the button in Awake so SetUserProfileData can switch back to it after the
    /// sign-out sprite has been shown.
    /// </summary>
    private Sprite FbSigninSprite;
    public Sprite FbSignoutSprite;

    #endregion

    #region Variable

    /// <summary>
    /// isBonus means a redeem is available now and keeps RedeemBonusCoroutines looping; isBonusGet
    /// ends the GetBonus polling loop; isReverify ends ReVerifyAppPurchage; isGift stops
    /// AddBonusCoin from showing the gift popup a second time.
    /// </summary>
    public bool isBonus, isBonusGet, isReverify,isBeforPurchage,isGift;
    public Image GetBonusImg;
    public ScrollRect Scroll;
    public int CoinLimt = 12;
    /// <summary>
    /// Handles kept so each coroutine can be stopped before it is restarted, keeping one reconnect
    /// watcher, one countdown and one redeem loop at a time.
    /// </summary>
    Coroutine ReconnectCoroutine, BonusCountdown, RedeemCoroutine;

    #endregion

    public NativeShare nativeShare;

    public GameObject VariationPanel,TypeBackgroundPanel,MainPanel;

    public Button PlayHukum, PlayMuflis, PlayRoyal, PlayAK47;
    public GameObject HidePanel1, HidePanel2, HidePanel3, HidePanel4;
    public Image VariationArrow;
    /// <summary>
    /// Home position of the scroll view recorded in Start; closing the variation panel slides the
    /// view back here.
    /// </summary>
    private Vector3 ScrollPosition;
    /// <summary>
    /// False until the first ScoreUpdate, which keeps every game button from acting before fresh
    /// player data has been saved.
    /// </summary>
    private bool IsEnable;
    public bool GameTime;

    #region UnityMethods

    void Awake()
    {
        FBController = new FBController();
        FBController.init();
        // Reads the sprite assigned in the editor before SetUserProfileData can replace it.
        FbSigninSprite = FacebookLoginButton.GetComponent<Image>().sprite;
    }

    #region Withdrawl Methods
    public void WithdrawProcess()
    {
        // Stores which scene opened the withdraw flow, presumably for code that reads this key
        // later.
        PlayerPrefs.SetString("WITHDRAW_FROM_SCRIPT", "ChooseGameSceneScript");
        WithdrawPopup.SetActive(true);
    }

    public void CancelWithdrawPopup()
    {
        WithdrawPopup.SetActive(false);
    }

    /// <summary>
    /// Checks are made in order: at or above balance, then below the 500 minimum, then strictly
    /// below balance. An amount that is empty or not a number counts as 0.
    /// </summary>
    public void CloseWithdrawPopup()
    {
        PlayerDataModel playerdatamodel = PlayerConfig.GetPlayerData();
        string Score = playerdatamodel.Score;
        string OwnerId = playerdatamodel.UserID;
        WithdrawAmount = InputFieldAmount.text.ToString();
        PaytmNo = InputFieldPaytmNo.text.ToString();
        double.TryParse(WithdrawAmount, out double Amount);

        if (Convert.ToDouble(Score) <= Amount)
        {
            InfoPopup.SetActive(true);
            MsgText.text = "Withdrawn Amount must be less than Available Amount";
        }
        else if (Amount < 500)
        {
            InfoPopup.SetActive(true);
            MsgText.text = "Minimum Withdrawl Amount is 500 Chips";
        }
        else if (Convert.ToDouble(Score) > Amount)
        {
            WithdrawPopup.SetActive(false);
            Dictionary<string, string> message = new Dictionary<string, string>();
            message.Add("UserId", OwnerId);
            message.Add("Coins", WithdrawAmount);
            message.Add("MobileNo", PaytmNo);
            // Only the popup is closed here; the result of the request comes back through other
            // handlers.
            PhotonManager.Instance.WebRPC("withdrawalrequest", message);
        }
    }

    public void CloseInfoPopup()
    {
        InfoPopup.SetActive(false);
    }

    #endregion

    #region

    public void ActivateTransactionWindow()
    {
        TransactionPanel.SetActive(true);       
    }

    public void DeactivateTransactionWindow()
    {
        TransactionPanel.SetActive(false);
    }

    #endregion


    void Start()
    {
        // Set here before any button can be clicked, so every chip check shows this text.
        BalanceMsg = "You don't have enough chips to play game. \nPlease contact to Support Team.";
        // The wait overlay stays visible until ScoreUpdate calls HideWaitText.
        StartCoroutine(ShowWaitText());
        Instance = this;
        Withdraw.onClick.AddListener(WithdrawProcess);
        Cancel.onClick.AddListener(CancelWithdrawPopup);
        Ok.onClick.AddListener(CloseWithdrawPopup);
        InfoPopupExit.onClick.AddListener(CloseInfoPopup);
        ActivateTransactionButton.onClick.AddListener(ActivateTransactionWindow);
        DeactivateTransactionButton.onClick.AddListener(DeactivateTransactionWindow);

        // Builds a second FBController, replacing the one made in Awake.
        FBController = new FBController();
        FBController.init();

        // Keeps the screen on while the lobby polls the server.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        IsEnable = false;

        GameControllerInstance = GameController.Instance;
        // Registers this scene with the controller, presumably so the overridden ServerConnected,
        // RoomJoinSuccess and similar callbacks reach it.
        GameControllerInstance.AttachScene(this);
        // Scrolls just off the left edge, then records the world position that MoveOverSeconds
        // returns to.
        Scroll.horizontalNormalizedPosition = 0.01f;
        ScrollPosition = Scroll.transform.position;
        InitViews();
        SetUserProfileData();
        VLog.clearLogFile();
        CheckForConnection();

        CommonUserDataPojo CommonUserDataPojos = PlayerConfig.GetCommonData();
        SignUpBenefit[] SignUpBenefits = CommonUserDataPojos.signupbenefit;
        if (SignUpBenefits != null)
        {
            // Assumes signupbenefit has at least one entry whenever the array is present.
            Debug.Log(SignUpBenefits[0].CurrentVersion);
            // Application.version must parse as a single number. Example: "1.5" becomes 1.50;
            // against a server "1.52", 1.50 < 1.52 shows the update popup and skips the bonus and
            // purchase checks.
            float resultVersion = (float)Math.Round(Double.Parse(Application.version), 2);
            float signUpversion = float.Parse(Double.Parse(SignUpBenefits[0].CurrentVersion).ToString("0.00"));

            if (!string.IsNullOrEmpty(SignUpBenefits[0].CurrentVersion) && resultVersion < signUpversion)
            {
                ChoosePopScripts.ShowUpdatePopup();
            }
            else
            {
                if (PhotonNetwork.connectedAndReady)
                {
                    // Bonus fetching and purchase re-verification start here only when already
                    // connected; otherwise ServerConnected and LoginSuccessfully start GetBonus
                    // later.
                    StartCoroutine(GetBonus());

                    IAPDataPojo IAPDataPojos = PlayerConfig.GetIAPData();
                    // A saved PlanId means a purchase was stored locally and is sent again once
                    // the connection is ready.
                    if (IAPDataPojos != null && !string.IsNullOrEmpty(IAPDataPojos.PlanId))
                    {
                        StartCoroutine(ReVerifyAppPurchage());
                    }
                }
            }
        }

        // A flag value of 1 shows the bot-unavailable popup once, and resetting it to 0 keeps it
        // from showing again on the next visit.
        if (PlayerConfig.GetBotAvailabilioty() == 1)
        {
            ChoosePopScripts.ShowBotNotAvailablePopup();
            PlayerConfig.SaveBotAvailabilioty(0);
        }
    }
    void OnApplicationPause(bool IsPause)
    {
        // Runs on resume only. Clearing isBonusGet lets a new GetBonus loop request fresh data,
        // and the reconnect watcher is restarted in case the connection dropped while paused.
        if (!IsPause)
        {
            if (PhotonNetwork.connectedAndReady)
            {
                isBonusGet = false;
                StartCoroutine(GetBonus());
            }
            CheckForConnection();
        }
    }

    private void FixedUpdate()
    {
        // Both timers start at 0, so the first chip effect fires once Time.time passes 3 seconds
        // and then about every 3 seconds after that.
        float timeCountedChipAnim = Time.time - startTimeForChipAnim;
        float timeCountedHammerAnim = Time.time - startTimeForHammerAnim;
        if (timeCountedChipAnim > 3f)
        {
            startTimeForChipAnim = Time.time;
            StartCoroutine(GameUtils.rotateAndScaleImageEffect(ChipsIconImg.gameObject));
        }
        // Only the timer is reset here; no hammer effect is started in this method.
        if (timeCountedHammerAnim > 2.0f)
        {
            startTimeForHammerAnim = Time.time;
        }
    }

    private float startTimeForChipAnim = 0.0f;
    private float startTimeForHammerAnim = 0.0f;

    /// <summary>
    /// Hides the four overlay panels that PlayVariationButton shows together with the variation
    /// panel.
    /// </summary>
    void HideGamePalyPanel()
    {
        HidePanel1.SetActive(false);
        HidePanel2.SetActive(false);
        HidePanel3.SetActive(false);
        HidePanel4.SetActive(false);
    }

    #endregion
    #region Methods

    void InitViews()
    {
        BankPopup.onClick.AddListener(() =>
        {
            return;
        });

        // Every game button shares one pattern: if the variation panel is open, the click only
        // closes it; otherwise it needs IsEnable and then runs the chip check.
        TeenPattiButton.onClick.AddListener(() =>
        {
            if (GameTime)
            {
                if (VariationPanel.activeSelf)
                {
                    // Sibling index 3 puts MainPanel back in its resting draw order, undoing
                    // SetAsLastSibling from PlayVariationButton.
                    MainPanel.transform.SetSiblingIndex(3);
                    VariationPanel.SetActive(false);
                    HideGamePalyPanel();
                    TypeBackgroundPanel.SetActive(false);
                    StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                }
                else
                {
                    if (IsEnable)
                    {
                        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                        decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                        decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                        // The game type is set before the balance checks, so it changes even when
                        // a popup blocks entry.
                        GameController.Instance.SetGameType(GameType.NORMAL_TABLE);
                        // Balances under 200 chips are refused before the table-coin check.
                        if (PlayerChips < 200m)
                        {
                            ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                        }
                        else if (PlayerChips.ToString().Length > TableChipsValue)
                        {
                            ChoosePopScripts.ShowBankPopup();
                        }
                        else
                        {
                            // Difference is reset and saved before the scene change, so the play
                            // scene reads a fresh value.
                            PlayerScore.Difference = "0";
                            PlayerConfig.SavePlayerData(PlayerScore);
                            LoadNextScene();
                        }
                    }
                }
            }
        });
        // Unlike TeenPattiButton, this button does not check GameTime.
        OpenTable.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else
            {
                if (IsEnable)
                {
                    PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                    decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                    GameController.Instance.SetGameType(GameType.OPEN_TABLE);
                    decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                    if (PlayerChips < 200m)
                    {
                        ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                    }
                    else if (PlayerChips.ToString().Length > TableChipsValue)
                    {
                        ChoosePopScripts.ShowBankPopup();
                    }
                    else
                    {
                        PlayerScore.Difference = "0";
                        PlayerConfig.SavePlayerData(PlayerScore);
                        LoadNextScene();
                    }
                }
            }
        });

        SettingButton.onClick.AddListener(ShowSettingPopups);
        RateUsButton.onClick.AddListener(RateUs);
        BuyCoin.onClick.AddListener(ShowBuyCoin);
        // Private tables compare chips with the boot setting in ShowPrivateTablePopup instead of
        // the 200-chip check.
        PrivateTableButton.onClick.AddListener(() =>
        {
            if (GameTime)
            {
                if (VariationPanel.activeSelf)
                {
                    MainPanel.transform.SetSiblingIndex(3);
                    VariationPanel.SetActive(false);
                    HideGamePalyPanel();
                    TypeBackgroundPanel.SetActive(false);
                    StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
                }
                else
                {
                    if (IsEnable)
                    {
                        ShowPrivateTablePopup();
                    }
                }
            }
        });
        FreeBounsButton.onClick.AddListener(ShowInvitePopup);
        InboxButton.onClick.AddListener(ShowInboxPopup);
        BonusButton.onClick.AddListener(BonusClick);
        // Opens the VIP popup first and then requests the plan list for the platform; the reply
        // fills the popup later.
        VipBankButton.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowVipPopup();
            string AppVersion = Application.version;
            string FileLocation = string.Empty;
            // Platforms other than Android and iPhone send an empty label.
            if (Application.platform == RuntimePlatform.Android)
            {
                FileLocation = "Android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FileLocation = "iOs";
            }
            GameController.Instance.GetBuyPlane(FileLocation, AppVersion);
        });
        PlatJokerButton.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else
            {
                if (IsEnable)
                {
                    PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                    decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                    GameController.Instance.SetGameType(GameType.JOKER_TABLE);
                    decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                    if (PlayerChips < 200m)
                    {
                        ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                    }
                    else if (PlayerChips.ToString().Length > TableChipsValue)
                    {
                        ChoosePopScripts.ShowBankPopup();
                    }
                    else
                    {
                        PlayerScore.Difference = "0";
                        PlayerConfig.SavePlayerData(PlayerScore);
                        LoadNextScene();
                    }
                }
            }
        }
            );

        // Opens the variation picker: MainPanel is drawn on top, the arrow lines up under this
        // button, and the scroll view slides up 250 units. The next press on any game button
        // closes it.
        PlayVariationButton.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));
            }
            else
            {
                if (IsEnable)
                {
                    MainPanel.transform.SetAsLastSibling();
                    VariationArrow.transform.position = new Vector3(PlayVariationButton.transform.position.x, VariationArrow.transform.position.y, VariationArrow.transform.position.z);
                    TypeBackgroundPanel.SetActive(true);
                    HidePanel1.SetActive(true);
                    HidePanel2.SetActive(true);
                    HidePanel3.SetActive(true);
                    HidePanel4.SetActive(true);
                    StartCoroutine(MoveOverSeconds(Scroll.gameObject, new Vector3(Scroll.transform.position.x, Scroll.transform.position.y + 250f, Scroll.transform.position.z), 1f));
                    VariationPanel.SetActive(true);
                }
            }
        });
        // The variant buttons act only while the variation panel is open; a click while it is
        // closed does nothing.
        PlayMuflis.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));

                PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                GameController.Instance.SetGameType(GameType.MUFLIS_TABLE);
                decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                if (PlayerChips < 200m)
                {
                    ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                }
                else if (PlayerChips.ToString().Length > TableChipsValue)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerScore.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerScore);
                    LoadNextScene();
                }
            }
        });
        PlayAK47.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));

                PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                GameController.Instance.SetGameType(GameType.AK47_TABLE);
                decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                if (PlayerChips < 200m)
                {
                    ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                }
                else if (PlayerChips.ToString().Length > TableChipsValue)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerScore.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerScore);
                    LoadNextScene();
                }
            }
        });
        PlayHukum.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));

                PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                GameController.Instance.SetGameType(GameType.HUKUM);
                decimal TableChipsValue = Convert.ToDecimal(PlayerScore.TableCoin);
                if (PlayerChips < 200m)
                {
                    ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                }
                else if (PlayerChips.ToString().Length > TableChipsValue)
                {
                    ChoosePopScripts.ShowBankPopup();
                }
                else
                {
                    PlayerScore.Difference = "0";
                    PlayerConfig.SavePlayerData(PlayerScore);
                    LoadNextScene();
                }
            }
        });
        // Royal sets no game type, and after the balance check it only shows the coming-soon
        // popup.
        PlayRoyal.onClick.AddListener(() =>
        {
            if (VariationPanel.activeSelf)
            {
                MainPanel.transform.SetSiblingIndex(3);
                VariationPanel.SetActive(false);
                HideGamePalyPanel();
                TypeBackgroundPanel.SetActive(false);
                StartCoroutine(MoveOverSeconds(Scroll.gameObject, ScrollPosition, 1f));

                PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
                decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
                if (PlayerChips < 200m)
                {
                    ChoosePopScripts.ShowMessagePopup(BalanceMsg);
                }
                else
                {
                    ChoosePopScripts.ShowCommingSoonPopup();
                }
            }
        });
        FacebookLoginButton.onClick.AddListener(() =>
        {
            PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
            // IsGuest is compared case-insensitively with "true": guests get Facebook login and
            // everyone else is signed out. SetUserProfileData picks the button sprite by the same
            // test.
            if (PlayerScore.IsGuest.ToLower().Equals("true"))
            {
                FacebookLogin();
            }
            else
            {
                Signout();
            }
        });
        ImagePanel.onClick.AddListener(() =>
        {
            ChoosePopScripts.ShowAvtarPopup();
        });
    }

    /// <summary>
    /// Waits half a second and then loads the play scene; the while loop runs once because of the
    /// break. Every table type loads this scene, and the type chosen on GameController tells them
    /// apart.
    /// </summary>
    public IEnumerator MuflishStart()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            SceneManager.LoadScene("TeenPattiGamePlay");
            break;
        }
    }

    /// <summary>
    /// LoadNextScene adds its own half-second wait, so the scene loads about one second after this
    /// starts.
    /// </summary>
    public IEnumerator Ak47Start()
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            LoadNextScene();
            break;
        }
    }

    public IEnumerator MoveOverSeconds(GameObject objectToMove, Vector3 end, float seconds)
    {
        // The seconds argument is replaced, so every call lasts half a second whatever value is
        // passed.
        seconds = 0.5f;
        float elapsedTime = 0;
        Vector3 startingPos = objectToMove.transform.position;
        while (elapsedTime < seconds)
        {
            // Interpolates by the fraction of time elapsed. Example: 0.25 s into the move the
            // object is halfway, and the last assignment snaps it exactly to end.
            objectToMove.transform.position = Vector3.Lerp(startingPos, end, (elapsedTime / seconds));
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        objectToMove.transform.position = end;
    }

    public void FacebookLogin()
    {
        FBController.StartFacebookLogin((string FacebookId, string UserName, string Email,string ProfilePic) =>
        {
            // On success the profile fields are saved in PlayerPrefs with FbLogin set to 1 before
            // the login is handed to GameController.
            LoginOverlay.ShowProgres();
            PlayerPrefs.SetInt("FbLogin", 1);
            PlayerPrefs.SetString("FacebookId", FacebookId);
            PlayerPrefs.SetString("UserName", UserName);
            PlayerPrefs.SetString("Email", Email);
            PlayerPrefs.SetString("ProfilePic", ProfilePic);
            GameControllerInstance.FacebookLogin(FacebookId, UserName, Email, ProfilePic);
        }, () =>
        {

        });
    }

    public void Signout()
    {
        // Clears the saved player config after logging out of Facebook, so the login scene starts
        // without the old data.
        FBController.Facebooklogout();

        PlayerConfig.Clear();
        SceneManager.LoadScene("login_scene");
    }

    #region keypad

    public void ShowSettingPopups()
    {
        ChoosePopScripts.ShowSettingPopup();
    }

    public void ShowBuyCoin()
    {
        ChoosePopScripts.ShowBuyPopup();



        string AppVersion = Application.version;
        string FileLocation = string.Empty;
        if(Application.platform==RuntimePlatform.Android)
        {
            FileLocation = "Android";
        }
        else if(Application.platform==RuntimePlatform.IPhonePlayer)
        {
            FileLocation = "iOs";
        }
        // Sends the platform label and app version, presumably so the plan list returned matches
        // this build.
        GameController.Instance.GetBuyPlane(FileLocation, AppVersion);
    }

    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    /// <summary>
    /// A notification whose additional data has "logout" equal to "true" posts ExitToSeen.
    /// ShowMessagePopupIap handles that by clearing player data and returning to login. A payload
    /// without additional data or without the "logout" key is ignored.
    /// </summary>
    static void HandleNotificationReceived(OSNotification notification)
    {
        OSNotificationPayload payload = notification.payload;
        string message = payload.body;

        Dictionary<string, object> AdditionalDatas = payload.additionalData;
        if (AdditionalDatas == null || !AdditionalDatas.TryGetValue("logout", out object Logout) || Logout == null)
        {
            return;
        }
        Debug.Log("Notification Data  " + Logout.ToString() + "    message " + message);
        string LogoutVal = Logout.ToString();
        if (!string.IsNullOrEmpty(LogoutVal) && LogoutVal.Equals("true"))
        {
            // The method is static and has no this, so the string itself is passed as the sender;
            // ShowMessagePopupIap ignores the sender.
            LogoutVal.PostNotification(ExitToSeen);
        }

        print("GameControllerExample:HandleNotificationReceived: " + message);
        print("displayType: " + notification.displayType);
    }


    #endregion

    public void ShowPrivateTablePopup()
    {
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        decimal PlayerChips = Convert.ToDecimal(PlayerScore.Score);
        CommonUserDataPojo CommonUserDataPojos = PlayerConfig.GetCommonData();
        Bootsetting[] Bootsettings = CommonUserDataPojos.bootsetting;
        // Assumes bootsetting has at least one entry. Example: MinBoot "100" with Score "80" shows
        // the low-balance message, and Score "150" opens the private table popup.
        decimal BootValue = Convert.ToDecimal(Bootsettings[0].MinBoot);
        if (PlayerChips < BootValue)
        {
            ChoosePopScripts.ShowMessagePopup(BalanceMsg);
        }
        else
        {
            ChoosePopScripts.ShowPrivateTablePopup();
        }
    }

    public void ShowInvitePopup()
    {
        ChoosePopScripts.ShowInvitePopup();
    }

    public void ShowInboxPopup()
    {
        ChoosePopScripts.ShowInboxPopup();
        // The popup opens at once and the inbox contents are requested afterwards.
        GameController.Instance.GetInbox();
    }

    public void ShowCommingSoonPopupPopup()
    {
        ChoosePopScripts.ShowCommingSoonPopup();
    }
    public void hideBuyPopup()
    {
        // Deactivates the GameObject this component sits on, which also runs OnDisable and removes
        // every observer.
        gameObject.SetActive(false);
    }

    public void RateUs()
    {
        // Platforms other than Android and iPhone only get the click sound.
        SoundManager.instance.playButtonClick();      
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en_IN");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("http://www.google.com");
        }
    }

    #endregion

    #region Checkingss

    /// <summary>
    /// Stops any earlier watcher so only one ReconnectPhoton runs. The value returned is readiness
    /// at the moment of the call; callers in this class ignore it.
    /// </summary>
    bool CheckForConnection()
    {
        if (ReconnectCoroutine != null)
        {
            StopCoroutine(ReconnectCoroutine);
        }
        ReconnectCoroutine = StartCoroutine(ReconnectPhoton());
        if (PhotonNetwork.connectedAndReady)
        {
            return true;
        }
        return false;
    }

    #endregion

    void LoadNextScene()
    {
        StartCoroutine(MuflishStart());
    }

    #region PhotonFunction

    public override void ServerConnected()
    {
        LoginOverlay.HideProgress();
        ReConnectPopup.Hide();
        // Clearing isBonusGet lets the new GetBonus loop keep requesting until bonus timing
        // arrives.
        isBonusGet = false;
        StartCoroutine(GetBonus());
    }

    public override void ServerDisconnected()
    {
        CheckForConnection();
    }

    public override void RoomJoinSuccess()
    {
        LoadNextScene();
    }

    public override void LoginSuccessfully()
    {
        // The base implementation runs first, before the overlay and bonus state change here.
        base.LoginSuccessfully();
        LoginOverlay.HideProgress();
        if (PhotonNetwork.connectedAndReady)
        {
            isBonusGet = false;
            StartCoroutine(GetBonus());
        }
        SetUserProfileData();
    }

    public override void RoomJoinFailure()
    {
        GameType TypeOfGame = GameController.Instance.TypeOfGame;
        // Only private-table failures are reported here; other table types get no message from
        // this handler.
        if (TypeOfGame == GameType.PRIVATE_TABLE)
        {
            
            ChoosePopScripts.hidePrivateTablepopup();
            ChoosePopScripts.ShowMessagePopup("Room joined failed. Please try again.");
        }
    }

    #endregion

    #region SetData&Functions

    void SetUserProfileData()
    {
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        // The sprite follows guest status: the sign-in sprite for guests, the sign-out sprite
        // otherwise.
        if (PlayerScore.IsGuest.ToLower().Equals("true"))
        {
            FacebookLoginButton.GetComponent<Image>().sprite = FbSigninSprite;
        }
        else
        {
            FacebookLoginButton.GetComponent<Image>().sprite = FbSignoutSprite;
        }
        // Score must be numeric for Convert.ToDecimal; getCoinsInWord formats it for the header.
        UserCoin.text = CommonUtils.getCoinsInWord(Convert.ToDecimal(PlayerScore.Score));
        UserHamer.text = PlayerScore.Hammer;
        UserName.text = PlayerScore.UserName; 
        // The avatar loads asynchronously, so the image may appear after the text fields.
        StartCoroutine(CommonUtils.SetImageFromURL(this, PlayerScore.ProfilePicUrl, UserImage));
    }

    public void UpdateUserprofileData(object sender, object args)
    {
        ChoosePopScripts.hideBuyPopup();
        ChoosePopScripts.hideInvalidPopupPopup();
        // The payload must be a GetScorePojo; any other type throws InvalidCastException.
        GetScorePojo GetScorePojos = (GetScorePojo)args;
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        PlayerScore.Score = GetScorePojos.Points;
        PlayerScore.Hammer = GetScorePojos.Hammer;
        // Saved before SetUserProfileData, because that method reads the values back from
        // PlayerConfig.
        PlayerConfig.SavePlayerData(PlayerScore);
        SetUserProfileData();
    }

    public void PrivateTableDataResponse(object sender, object args)
    {
        ChoosePopScripts.hidePrivateTablepopup();
        CreatePrivateTable CreatePrivateTableData = (CreatePrivateTable)args;
        Debug.Log("PrivateTable " + CreatePrivateTableData.TableName);
        // Joins the table by the name the server returned instead of by one typed by the player.
        GameController.Instance.JoinPrivateGame(GameType.PRIVATE_TABLE, CreatePrivateTableData.TableName);
    }

    public void EnterCodeData(object sender, object args)
    {
        string Code = (string)args;
        GameController.Instance.SendReferalCode(Code);
    }

    public void EnterCodeDataResponse(object sender, object args)
    {
        RefrralCodeData RefrralCodeDatas = (RefrralCodeData)args;
        // Status must match these strings exactly; any other status is ignored with no popup.
        if (RefrralCodeDatas.Status.Equals("Invalid Referral Code"))
        {
            // Re-posts the result under a new name so another listener can show the right message.
            this.PostNotification("InvalidCode", RefrralCodeDatas);
        }
        else if (RefrralCodeDatas.Status.Equals("Already Redeemed"))
        {
            this.PostNotification("AlreadyRedeem", RefrralCodeDatas);
        }
        else if (RefrralCodeDatas.Status.Equals("Redeemed"))
        {
            this.PostNotification("SuccessRedeem", RefrralCodeDatas);
            // A successful redeem is shown with the same bonus popup and sound used for daily
            // bonuses.
            CommonBonusPojo CommonBonusPojos = new CommonBonusPojo();
            CommonBonusPojos.BonusCoins = RefrralCodeDatas.OfferCoins;
            CommonBonusPojos.BonusHammer = RefrralCodeDatas.OfferHammer;
            CommonBonusPojos.TotalCoins = RefrralCodeDatas.TotalCoins;
            CommonBonusPojos.TotalHammer = RefrralCodeDatas.TotalHammer;
            ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
            SoundManager.instance.StartAudioChipCollectSound();
        }
    }

    public void SendInboxReadStatusData(object sender, object args)
    {
        InboxData InboxDatas = (InboxData)args;
        GameController.Instance.UpdateInboxStatus(InboxDatas.Id);
    }

    public void ReciveInboxResponseData(object sender, object args)
    {
        ChoosePopScripts.hideInboxPopup();
        // The inbox reward reuses the referral payload type and fills the bonus popup with the
        // same four fields.
        RefrralCodeData RefrralCodeDatas = (RefrralCodeData)args;
        CommonBonusPojo CommonBonusPojos = new CommonBonusPojo();
        CommonBonusPojos.BonusCoins = RefrralCodeDatas.OfferCoins;
        CommonBonusPojos.BonusHammer = RefrralCodeDatas.OfferHammer;
        CommonBonusPojos.TotalCoins = RefrralCodeDatas.TotalCoins;
        CommonBonusPojos.TotalHammer = RefrralCodeDatas.TotalHammer;
        ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }

    public void ShareRefferalCode(object sender, object args)
    {
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        string ShareText = PlayerScore.RefferalUrl;
        nativeShare.ShareScreenshotWithText(ShareText);
    }

    public void GetBonusData(object sender, object args)
    {
        // Setting isBonusGet ends every running GetBonus loop at its next check.
        isBonusGet = true;
        BonusData BonusDatas = (BonusData)args;
        // The countdown uses the server's current time, not the device clock. Example: CurrentDate
        // 10:00:00 and UpComingRedeemOn 13:30:00 start the timer at 03:30:00.
        DateTime Now = DateTime.Parse(BonusDatas.CurrentDate);
        DateTime end = DateTime.Parse(BonusDatas.UpComingRedeemOn);
        // Stopping the old countdown first keeps a single TimeDemo writing to BonusTimerText.
        if (BonusCountdown != null)
        {
            StopCoroutine(BonusCountdown);
        }
        if (Now < end)
        {
            isBonus = false;
            GetBonusImg.gameObject.SetActive(false);
            BonusCountdown = StartCoroutine(TimeDemo(Now, end));
        }
        else
        {
            isBonus = true;
            BonusTimerText.text = ("Get Bonus");
            GetBonusImg.gameObject.SetActive(true);
            // When the redeem time has already passed, the redeem is requested at once without
            // waiting for a click.
            GameController.Instance.GetRedeemBonus();
        }
        BonusOverlay.HideProgress();
    }

    public void GetBonusRedeemData(object sender, object args)
    {
        BonusData BonusDatas = (BonusData)args;
        CommonBonusPojo CommonBonusPojos = new CommonBonusPojo();
        CommonBonusPojos.BonusCoins = BonusDatas.BonusCoins;
        CommonBonusPojos.BonusHammer = BonusDatas.BonusHammer;
        CommonBonusPojos.TotalCoins = BonusDatas.TotalCoins;
        CommonBonusPojos.TotalHammer = BonusDatas.TotalHammer;
        ChoosePopScripts.ShowBonusPopups(CommonBonusPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }

    public void AddBonusCoin(object sender, object args)
    {
        CommonBonusPojo CommonBonusPojos = (CommonBonusPojo)args;
        // Starts the coin animation and then lets GetBonus fetch the next bonus time.
        StartCoroutine(AnimateTextSet(CommonBonusPojos));
        isBonusGet = false;
        // isGift is set by BonusData when it has already shown the gift popup, which keeps it from
        // appearing twice.
        if (!isGift)
        {
            ShowGetGiftPopup();
        }
        StartCoroutine(GetBonus());
    }
    public void ShowProgress(object sender, object args)
    {
        LoginOverlay.ShowProgres();
    }

    public void HideProgress(object sender, object args)
    {
        LoginOverlay.HideProgress();
    }

    /// <summary>
    /// Counts down locally. Now advances by each frame's deltaTime rather than being re-read from
    /// the server, so the countdown drifts with frame time. Only the hours, minutes and seconds
    /// fields are shown, so a span of 25 hours shows as 01:00:00. The loop runs until new bonus data
    /// replaces it, and once Now passes end it keeps writing "Get Bonus" every frame.
    /// </summary>
    public IEnumerator TimeDemo(DateTime Now, DateTime end)
    {
        TimeSpan span = TimeSpan.Zero;
        while (true)
        {
            // Only the hour, minute and second fields are shown, with the fraction dropped.
            // Example: 1:02:03.5 remaining shows as 01:02:03.
            TimeSpan remaining = end - Now;
            string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", remaining.Hours, remaining.Minutes, remaining.Seconds);
            if (Now < end)
            {
                isBonus = false;
                BonusTimerText.text = (timeText);
                GetBonusImg.gameObject.SetActive(false);
            }
            else
            {
                isBonus = true;
                BonusTimerText.text = ("Get Bonus");
                GetBonusImg.gameObject.SetActive(true);
            }
            yield return null;
            // The wait happens before Now advances, so each frame's text reflects the time at the
            // start of that frame.
            double elapsed = Time.deltaTime;
            span = TimeSpan.FromSeconds(elapsed);
            Now = Now.Add(span);
        }
    }

    public IEnumerator ReconnectPhoton()
    {
        // Waits one frame, so callers that start this right after a connection change see the
        // state a frame later.
        yield return null;
        if (!PhotonNetwork.connectedAndReady)
        {
            // Connected but not ready shows the progress overlay; fully disconnected shows the
            // reconnect popup instead.
            if (PhotonNetwork.connected)
            {
                LoginOverlay.ShowProgres();
            }
            else
            {
                ReConnectPopup.Show();
            }
            while (true)
            {
                if (PhotonNetwork.connectedAndReady)
                {
                    LoginOverlay.HideProgress();
                    ReConnectPopup.Hide();
                    break;
                }
                else
                {
                    // Reconnect is tried at most every 5 seconds while disconnected; while
                    // connected but not ready the loop checks every frame without calling
                    // Reconnect.
                    if (!PhotonNetwork.connected)
                    {
                        LoginOverlay.HideProgress();
                        ReConnectPopup.Show();
                        PhotonNetwork.Reconnect();
                        yield return new WaitForSeconds(5);
                    }
                    else
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    public void BonusClick()
    {
        // Clicks do nothing until a redeem is available; a new click restarts the redeem loop
        // instead of adding a second one.
        if (isBonus)
        {
            if (RedeemCoroutine != null)
            {
                StopCoroutine(RedeemCoroutine);
            }
            RedeemCoroutine = StartCoroutine(RedeemBonusCoroutines());
        }
    }

    public IEnumerator GetBonus()
    {
        // The first request goes out 2 seconds after start; if isBonusGet is already true by then,
        // none is sent.
        yield return new WaitForSeconds(2f);
        while (!isBonusGet)
        {
            // While ready, user data is requested every 10 seconds or so; while not ready, the
            // loop checks again every frame.
            if (PhotonNetwork.connectedAndReady)
            {
                BonusOverlay.ShowProgres();
                GameController.Instance.GetUserData();
                yield return new WaitForSeconds(10);
            }
            yield return null;
        }
    }

    public IEnumerator RedeemBonusCoroutines()
    {
        yield return null;
        // Repeats the redeem request every 3 seconds until new bonus data clears isBonus. It
        // checks connected rather than connectedAndReady.
        while (isBonus)
        {
            if (PhotonNetwork.connected)
            {
                GameController.Instance.GetRedeemBonus();
                yield return new WaitForSeconds(3);
            }
            yield return null;
        }
    }

    public IEnumerator GetGiftCoroutines()
    {
        bool status = true;
        yield return null;
        while (status)
        {
            if (PhotonNetwork.connected)
            {
                status = false;
                yield return new WaitForSeconds(3);
            }
            yield return null;
        }
    }

    public IEnumerator AnimateTextSet(CommonBonusPojo CommonBonusPojos)
    {
        decimal AddValue = Convert.ToDecimal(CommonBonusPojos.BonusCoins);
        PlayerDataModel PlayerDataModels = PlayerConfig.GetPlayerData();
        decimal ScoreValue = Convert.ToDecimal(PlayerDataModels.Score);
        decimal CurrentValue = Convert.ToDecimal(PlayerDataModels.Score);
        decimal Total = CurrentValue;
        // Animates in tenths of the bonus. Example: 500 coins gives steps of 50, with i running 1,
        // 51, ... 451, which is ten frames. A bonus of 0 skips the loop.
        decimal incrementValue = AddValue / 10;
        for (decimal i = 1; i <= AddValue; i += incrementValue)
        {
            Total += incrementValue;
            UserCoin.text =CommonUtils.getCoinsInWord(Total);
            yield return null;
        }
        // The displayed total is snapped to the exact sum, because the steps can stop short for
        // fractional bonuses.
        Total = ScoreValue + AddValue;
        ScoreValue = Total;
        UserCoin.text = CommonUtils.getCoinsInWord(Total);
        SoundManager.instance.StartAudioTurnCoinSound();
        // The saved score is replaced by the server's TotalCoins, which can differ from the
        // animated local sum shown in UserCoin.
        PlayerDataModels.Score = CommonBonusPojos.TotalCoins;
        PlayerDataModels.Hammer = CommonBonusPojos.TotalHammer;
        Debug.Log("PlayerScoreee!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + PlayerDataModels.Score);
        PlayerConfig.SavePlayerData(PlayerDataModels);
    }

    public void ShowBotNotAvailablePopup(object sender, object args)
    {
        ChoosePopScripts.ShowBotNotAvailablePopup();
    }

    #region GetGift

    public void ShowGetGiftPopup()
    {
        CommonUserData CommonUserDatas = PlayerConfig.GetCommonUserData();
        // Only the first redeem offer is used, and only when its OfferCoins is non-empty.
        if (CommonUserDatas.redeemoffer != null && CommonUserDatas.redeemoffer.Length > 0)
        {
            GiftPojo GiftPojos = CommonUserDatas.redeemoffer[0];
            if (GiftPojos != null && !string.IsNullOrEmpty(GiftPojos.OfferCoins))
            {
                ChoosePopScripts.ShowGiftPopup(GiftPojos);
                SoundManager.instance.StartAudioChipCollectSound();
            }
        }
    }

    public void ShowGiftPopup(object sender, object args)
    {
        GiftPojo GiftPojos = (GiftPojo)args;
        ChoosePopScripts.ShowGiftPopup(GiftPojos);
        SoundManager.instance.StartAudioChipCollectSound();
    }

    #endregion


    #region App Purchage Re-verify due to App crashed

    public IEnumerator ReVerifyAppPurchage()
    {
        yield return null;
        // Sends the stored plan id and receipt once; isReverify is set only after a send, so an
        // empty PlanId retries every couple of seconds while connected.
        while (!isReverify)
        {
            if (PhotonNetwork.connectedAndReady)
            {
                IAPDataPojo IAPDataPojos = PlayerConfig.GetIAPData();
                if (!string.IsNullOrEmpty(IAPDataPojos.PlanId))
                {
                    GameController.Instance.SendBuyPlane(IAPDataPojos.PlanId, IAPDataPojos.ReceptDetail);
                    isReverify = true;
                }
                yield return new WaitForSeconds(2);
            }
            yield return null;
        }
    }

    #endregion

    #region Login In From Another Device
    public void ShowMessagePopupIap(object sender, object args)
    {
        // Triggered by ExitToSeen. It clears the saved config and goes back to login with no
        // prompt.
        PlayerConfig.Clear();
        SceneManager.LoadScene("login_scene");
    }
    #endregion

    #region Before ReChargeSend 

    public void SendBeforPurchageData(object sender, object args)
    {
        isBeforPurchage = true;
        string BeforPurchageRequest = (string)args;
        if (!string.IsNullOrEmpty(BeforPurchageRequest))
        {
            // Sends the plan with an empty receipt; ReVerifyAppPurchage is the path that sends a
            // receipt.
            GameController.Instance.SendBuyPlane(BeforPurchageRequest, string.Empty);
        }
    }

    #endregion

    #region Update User Image

    public void UpdateAvtarImage(object sender, object args)
    {
        AvtarPojo AvtarPojos = (AvtarPojo)args;
        GameController.Instance.UpdateUserImage(AvtarPojos.Image);
        // The progress overlay stays up until UpdateUserProfileImage receives the reply and hides
        // it.
        LoginOverlay.ShowProgres();
    }

    public void UpdateUserProfileImage(object sender, object args)
    {
        ChoosePopScripts.hideAvtarPopup();
        AvtarPojo AvtarPojos = (AvtarPojo)args;
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        // The new URL is saved before loading, so the avatar persists even if the download fails.
        PlayerScore.ProfilePicUrl = AvtarPojos.Image;
        Debug.Log("PlayerScoreee!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!" + PlayerScore.Score);
        PlayerConfig.SavePlayerData(PlayerScore);
        StartCoroutine(CommonUtils.SetImageFromURL(this, AvtarPojos.Image, UserImage));
        LoginOverlay.HideProgress();
    }

    #endregion

    #region

    /// <summary>
    /// Does the same as GetBonusData but reads cached bonustime[0], and while the countdown runs it
    /// also shows the gift popup once by setting isGift.
    /// </summary>
    public void BonusData()
    {
        CommonUserData CommonUserDatas =PlayerConfig.GetCommonUserData();
        isBonusGet = true;
        // Assumes bonustime has at least one entry.
        BonusData BonusDatas = CommonUserDatas.bonustime[0];
        DateTime Now = DateTime.Parse(BonusDatas.CurrentDate);
        DateTime end = DateTime.Parse(BonusDatas.UpComingRedeemOn);
        if (BonusCountdown != null)
        {
            StopCoroutine(BonusCountdown);
        }
        if (Now < end)
        {
            isBonus = false;
            GetBonusImg.gameObject.SetActive(false);
            BonusCountdown = StartCoroutine(TimeDemo(Now, end));
            isGift = true;
            ShowGetGiftPopup();
        }
        else
        {
            isBonus = true;
            BonusTimerText.text = ("Get Bonus");
            GetBonusImg.gameObject.SetActive(true);
            GameController.Instance.GetRedeemBonus();
        }
        BonusOverlay.HideProgress();
    }

    #endregion

    public void ScoreUpdate(object sender, object args)
    {
        // The first score update unlocks the game buttons and removes the wait overlay.
        IsEnable = true;
        HideWaitText();
        CommonUserData CommonUserDatas = PlayerConfig.GetCommonUserData();
        // The notification payload is not used; the values come from cached common data, which
        // must hold at least one Score entry.
        GetScorePojo GetScorePojos = CommonUserDatas.Score[0];
        PlayerDataModel PlayerScore = PlayerConfig.GetPlayerData();
        PlayerScore.Score = GetScorePojos.Points;
        PlayerScore.Hammer = GetScorePojos.Hammer;
        PlayerScore.UserName = GetScorePojos.Name;
        PlayerScore.PlayerId = GetScorePojos.PlayerId;
        PlayerScore.TableCoin =GetScorePojos.TableCoin;
        PlayerScore.CoinLength = GetScorePojos.CoinLength;
        PlayerConfig.SavePlayerData(PlayerScore);
        SetUserProfileData();

        // The two block checks are independent, so an inactive account with a bad session shows
        // both popups.
        if (!string.IsNullOrEmpty(GetScorePojos.IsActive) && GetScorePojos.IsActive.ToLower().Equals("false"))
        {
            ChoosePopScripts.ShowBlockPopup(GetScorePojos.StatusMessage);
        }
        if (!string.IsNullOrEmpty(GetScorePojos.IsSessionKey) && GetScorePojos.IsSessionKey.Equals("0"))
        {
            ChoosePopScripts.ShowBlockPopup(GetScorePojos.SessionError);
        }

        CommonUserDataPojo CommonUserDataPojos = PlayerConfig.GetCommonData();
        SignUpBenefit[] SignUpBenefits = CommonUserDataPojos.signupbenefit;
        // Compares the number of digits in Points with MaxCoinLength minus 2. Example:
        // MaxCoinLength "9" gives 7, so Points "12345678" (8 digits) triggers the limit check.
        if (GetScorePojos.Points.Length > (Convert.ToInt64(SignUpBenefits[0].MaxCoinLength) - 2))
        {
            DateTime LastTime = Convert.ToDateTime(string.IsNullOrEmpty(PlayerConfig.GetLimitTime()) ? DateTime.Now.ToString() : PlayerConfig.GetLimitTime());
            // With no saved time the popup shows at once; otherwise it shows again only after 5
            // hours since the last one, and the time is saved each time it shows.
            if (string.IsNullOrEmpty(PlayerConfig.GetLimitTime()) || DateTime.Now > LastTime.AddHours(5))
            {
                ChoosePopScripts.ShowCoinLimitPopup();
                PlayerConfig.SaveLimitTime(DateTime.Now.ToString());
            }
        }
        // Falls back to cached bonus timing when no bonus response has arrived yet.
        if (!isBonusGet)
        {
            BonusData();
        }
    }

    public void GetVideoBonus(object sender, object args)
    {
        BonusData BonusDatas = (BonusData)args;
        // BonusHammer is not set, but the animation reads only BonusCoins, and TotalHammer still
        // reaches the saved data.
        CommonBonusPojo CommonBonusPojos = new CommonBonusPojo();
        CommonBonusPojos.BonusCoins = BonusDatas.BonusCoins;
        CommonBonusPojos.TotalCoins = BonusDatas.TotalCoins;
        CommonBonusPojos.TotalHammer = BonusDatas.TotalHammer;
        StartCoroutine(AnimateTextSet(CommonBonusPojos));
    }

    /// <summary>
    /// Lets other components start the scene load through the LoadNext notification.
    /// </summary>
    public void LoadNextAfterSelect(object sender, object args)
    {
        LoadNextScene();
    }

    #endregion

}
