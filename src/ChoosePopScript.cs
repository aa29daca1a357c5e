/*
 * Drives the modal overlay: this object acts as the backdrop, and each Show method activates it
 * together with one specific popup, while the hide methods deactivate both. Some popups are opened
 * by direct calls through the static Instance. Others are opened by notifications registered in
 * Awake: hiding the overlay, showing the about, support and enter-code popups, and the
 * purchase-error message. Popups that carry content (message, bonus, gift, block) receive it
 * through their script reference after activation. Popups that close themselves post
 * HideMainOverlay so the backdrop goes away too.
 */
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePopScript : MonoBehaviour
{
    /// <summary>
    /// Notification names that other scripts post to drive this overlay; Awake subscribes to each
    /// of them.
    /// </summary>
    public const string HideMainOverlay = "HideMainOverlay";
    public const string ShowAboutUsPopup = "ShowAboutUsPopup";
    public const string ShowSupportUsPopup = "ShowSupportUsPopup";
    public const string ShowEnterCodePopup = "ShowEnterCodePopup";
    public const string ShowBonusPopup = "ShowBonusPopup";
    public const string IapErrorMessage = "IapErrorMessage";


    /// <summary>
    /// Assigned in Start, which Unity runs only once the component is first enabled, so Instance is
    /// null before that.
    /// </summary>
    public static ChoosePopScript Instance;

    public Canvas SettingPopup;
    public Canvas BuyPopup;
    public Canvas AboutPopup;
    public Canvas SupportPopup;
    public Canvas PrivateTablePopup;
    public GameObject MessagePopupObject;
    public Canvas EnterCodePopup;
    public Canvas InboxPopups;
    public GameObject InvitePopups;
    public GameObject ComingSoonPopup;
    public GameObject BonusPoupPopup;
    public GameObject UpdatePopup;
    public GameObject NotBotPopup;
    public GameObject GiftPopup;
    public Canvas VipCloubPopup;
    public Canvas RangePopup;
    public GameObject BlockUserPopup;
    public Canvas AvtarPopup;
    public GameObject CoinLimitPopup;
    public Canvas BankPopup;
    public UnityEngine.UI.Button popupBgLayer;

    /// <summary>
    /// The message, bonus, gift and block scripts receive their content from the Show methods
    /// below.
    /// </summary>
    public SettingsPopup PopSetting;
    public BuyPopup BuyPopups;
    public AboutUsPopup AboutUsPopup;
    public SupportPopup SupportUsPopup;
    public MessagePopupScript MessagePopup;
    public PrivateTablePopupScript PrivateTablePopupScript;
    public EnterCodepopupScript EnterCodepopupScript;
    public InboxPopup InboxPopupScript;
    public InvitePopup InvitePopup;
    public ComingSoonScript CommingSoonScript;
    public BonusPopupScript BonusPopupScript;
    public UpdatepopupScript UpdatepopupScript;
    public BotNotAvailablePopupScript BotNotAvailablePopupScript;
    public GiftPopupScript GiftPopupScript;
    public VipBuyScript VipBuyScript;
    public RangePopupScript RangePopupScript;
    public BlockPopupScript BlockPopupScript;
    public AvtarPopupScript AvtarPopupScript;
    public BankPopupScript BankPopupScript;
    public VipClubScript Vipclubscript;


    void Start()
    {
        Instance = this;
    }

    void Update()
    {
    }

    /// <summary>
    /// Observers added here are removed only in OnDestroy. Once Awake has run, this script keeps
    /// listening even while the overlay object is inactive, which lets the show notifications
    /// reactivate it.
    /// </summary>
    void Awake()
    {
        this.AddObserver(HideMainOverlays, HideMainOverlay);
        this.AddObserver(ShowAboutPopup, ShowAboutUsPopup);
        this.AddObserver(ShowSupportPopup, ShowSupportUsPopup);
        this.AddObserver(ShowEnterCodePopups, ShowEnterCodePopup);
        this.AddObserver(ShowMessagePopupIap, IapErrorMessage);
    }

    void OnDestroy()
    {
        this.RemoveObserver(HideMainOverlays, HideMainOverlay);
        this.RemoveObserver(ShowAboutPopup, ShowAboutUsPopup);
        this.RemoveObserver(ShowSupportPopup, ShowSupportUsPopup);
        this.RemoveObserver(ShowEnterCodePopups, ShowEnterCodePopup);
        this.RemoveObserver(ShowMessagePopupIap, IapErrorMessage);
    }

    /// <summary>
    /// Each Show method follows the same order: activate the overlay first, then the specific
    /// popup.
    /// </summary>
    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);
        SettingPopup.gameObject.SetActive(true);
    }

    public void ShowBankPopup()
    {
        this.gameObject.SetActive(true);
        BankPopup.gameObject.SetActive(true);
    }

    public void ShowEnterCodePopups(object sender, object args)
    {
        this.gameObject.SetActive(true);
        EnterCodePopup.gameObject.SetActive(true);
    }
    public void ShowCommingSoonPopup()
    {
        this.gameObject.SetActive(true);
        ComingSoonPopup.gameObject.SetActive(true);
    }

    public void ShowBuyPopup()
    {
        this.gameObject.SetActive(true);
        this.BuyPopup.gameObject.SetActive(true);
    }

    public void ShowCoinLimitPopup()
    {
        this.gameObject.SetActive(true);
        CoinLimitPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// After both objects are active, it posts GetAvtarList with no payload.
    /// </summary>
    public void ShowAvtarPopup()
    {
        this.gameObject.SetActive(true);
        AvtarPopup.gameObject.SetActive(true);
        this.PostNotification("GetAvtarList");
    }

    /// <summary>
    /// Each hide method turns off both the overlay and its own popup.
    /// </summary>
    public void hideBuyPopup()
    {
        this.gameObject.SetActive(false);
        this.BuyPopup.gameObject.SetActive(false);
    }


    public void hideInvalidPopupPopup()
    {
        this.gameObject.SetActive(false);
        MessagePopupObject.gameObject.SetActive(false);
    }

    public void hideAvtarPopup()
    {
        this.gameObject.SetActive(false);
        AvtarPopup.gameObject.SetActive(false);
    }

    public void ShowInvitePopup()
    {
        this.gameObject.SetActive(true);
        InvitePopups.gameObject.SetActive(true);
    }

    public void ShowInboxPopup()
    {
        this.gameObject.SetActive(true);
        InboxPopups.gameObject.SetActive(true);
    }
    
    public void ShowUpdatePopup()
    {
        this.gameObject.SetActive(true);
        UpdatePopup.gameObject.SetActive(true);
    }

    public void hideInboxPopup()
    {
        this.gameObject.SetActive(false);
        InboxPopups.gameObject.SetActive(false);
    }

    /// <summary>
    /// Deactivates only the overlay; the popup that was open keeps its own active flag. The
    /// self-closing popups therefore deactivate themselves before posting HideMainOverlay.
    /// </summary>
    public void HideMainOverlays(object sender, object args)
    {
        this.gameObject.SetActive(false);
    }

    public void ShowAboutPopup(object sender, object args)
    {
        this.gameObject.SetActive(true);
        AboutPopup.gameObject.SetActive(true);
    }

    public void ShowSupportPopup(object sender, object args)
    {
        this.gameObject.SetActive(true);
        SupportPopup.gameObject.SetActive(true);
    }

    public void ShowPrivateTablePopup()
    {
        this.gameObject.SetActive(true);
        PrivateTablePopup.gameObject.SetActive(true);
    }

    public void hidePrivateTablepopup()
    {
        this.gameObject.SetActive(false);
        PrivateTablePopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the buy and VIP popups and shows a fixed message. The two hides switch the overlay
    /// off, and ShowMessagePopup then switches it back on.
    /// </summary>
    public void ShowMessagePopupIap(object sender, object args)
    {
        this.hideBuyPopup();
        this.HideVipPopup();
        ShowMessagePopup("Please download original APK from Play Store");
    }

    /// <summary>
    /// MessagePopupObject is activated before SetMessage and Show are called on MessagePopup.
    /// </summary>
    public void ShowMessagePopup(string Message)
    {
        this.gameObject.SetActive(true);
        MessagePopupObject.SetActive(true);
        MessagePopup.SetMessage(Message);
        MessagePopup.Show();
    }

    /// <summary>
    /// The bonus data is handed to BonusPopupScript only after the popup object is active.
    /// </summary>
    public void ShowBonusPopups(JsonUtils.CommonBonusPojo CommonBonusPojo)
    {
        this.gameObject.SetActive(true);
        BonusPoupPopup.gameObject.SetActive(true);
        BonusPopupScript.SetMessage(CommonBonusPojo);
    }

    public void ShowBotNotAvailablePopup()
    {
        this.gameObject.SetActive(true);
        NotBotPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// The gift data goes to GiftPopupScript, which keeps it for its OK button.
    /// </summary>
    public void ShowGiftPopup(JsonUtils.GiftPojo data)
    {
        this.gameObject.SetActive(true);
        GiftPopup.gameObject.SetActive(true);
        GiftPopupScript.SetMessage(data);
    }

    public void ShowVipPopup()
    {
        this.gameObject.SetActive(true);
        VipCloubPopup.gameObject.SetActive(true);
    }

    public void HideVipPopup()
    {
        this.gameObject.SetActive(false);
        VipCloubPopup.gameObject.SetActive(false);
    }

    public void ShowRangePopup()
    {
        this.gameObject.SetActive(true);
        RangePopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same order as ShowMessagePopup: activate, set the text, then call Show.
    /// </summary>
    public void ShowBlockPopup(string Message)
    {
        this.gameObject.SetActive(true);
        BlockUserPopup.SetActive(true);
        BlockPopupScript.SetMessage(Message);
        BlockPopupScript.Show();
    }
}
