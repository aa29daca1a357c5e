/*
 * Shows the referral offer: coin and hammer rewards for the invitee, coins for the inviter and the
 * player's referral code. Start fills the four texts from stored common user data. While the popup
 * is enabled, an "InviteData" notification refills them with the values it carries. Buttons close
 * the popup or hand off to other popups by posting notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using static JsonData.JsonUtils;

public class InvitePopup : MonoBehaviour {

    public Button CloseButton;
    public Button FacebookButton;
    public Button RefrralClameButton;
    public Button ShareRefferalCodeButton;
    public const string InviteData = "InviteData";
    public Text OfferCoinText;
    public Text OfferHammerText;
    public Text InviteCoinText;
    public Text ReffralCodeText;

    private void OnEnable()
    {
        // Added in OnEnable and removed in OnDisable, so updates arrive only while the popup is
        // active. The args must be a JsonData.JsonUtils.InviteData, or the cast in the handler
        // throws.
        NotificationExtensions.AddObserver(this, SendInboxReadStatusData, InviteData);
    }

    private void OnDisable()
    {
        NotificationExtensions.RemoveObserver(this, SendInboxReadStatusData, InviteData);
    }

    private void Start()
    {
        CloseButton.onClick.AddListener(HideInvitePopup);
        RefrralClameButton.onClick.AddListener(ShowEnterCodePopup);

        ShareRefferalCodeButton.onClick.AddListener(() =>{
            HideInvitePopup();
            NotificationExtensions.PostNotification(this, "RefferalCodeShare");
        });

        FacebookButton.onClick.AddListener(() =>{
            HideInvitePopup();
            NotificationExtensions.PostNotification(this, "RefferalCodeShare");
        });

        SetInviteData();
    }
    
    // Update is called once per frame
    void Update () {
		
	}

    public void HideInvitePopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }

    public void ShowEnterCodePopup()
    {
        // Deactivates without posting "HideMainOverlay", so the overlay stays up behind the
        // enter-code popup that opens next.
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "ShowEnterCodePopup");
    }

    public void SendInboxReadStatusData(object sender, object args)
    {
        var inviteData = (JsonData.JsonUtils.InviteData)args;
        OfferCoinText.text = inviteData.InviteeCoins;
        OfferHammerText.text = inviteData.InviteeHammer;
        InviteCoinText.text = inviteData.InvitorCoins;
        ReffralCodeText.text = inviteData.RefferCode;
    }

    public void SetInviteData()
    {
        CommonUserData commonData = PlayerConfig.GetCommonUserData();
        // Only the first entry is shown; an empty invitedate array throws here.
        JsonData.JsonUtils.InviteData inviteData = commonData.invitedate[0];
        OfferCoinText.text = inviteData.InviteeCoins;
        OfferHammerText.text = inviteData.InviteeHammer;
        InviteCoinText.text = inviteData.InvitorCoins;
        ReffralCodeText.text = inviteData.RefferCode;
    }
}
