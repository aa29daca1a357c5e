/*
 * Fills a VIP club popup from a GetBuyList notification with three plans, each with monthly,
 * six-month and yearly prices, a coin limit and a contact number. The popup listens only while
 * enabled, and closing it posts HideMainOverlay.
 */
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class VipClubScript : MonoBehaviour
{

    public const string
   GetBuyList = "GetBuyList";

    public Button btnClose;


    public Text TextMonth1;
    public Text TextSixMonth1;
    public Text TextYear1;
    public Text TextCoinLimt1;
    public Text TextMobile1;

    public Text TextMonth2;
    public Text TextSixMonth2;
    public Text TextYear2;
    public Text TextCoinLimt2;
    public Text TextMobile2;

    public Text TextMonth3;
    public Text TextSixMonth3;
    public Text TextYear3;
    public Text TextCoinLimt3;
    public Text TextMobile3;

    private void OnEnable()
    {
        // Paired with the removal in OnDisable so the popup only handles the notification while it
        // is enabled.
        this.AddObserver(Generatelist, GetBuyList);
    }

    private void OnDisable()
    {
        this.RemoveObserver(Generatelist, GetBuyList);
    }
    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);
    }

    public void HideBuyPopup()
    {
        this.gameObject.SetActive(false);

        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }


    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClick.AddListener(HideBuyPopup);
    }

    public void Generatelist(object sender, object args)
    {

        // The notification argument must be a PlanPurchagePojo, or the cast throws.
        JsonUtils.PlanPurchagePojo Plan = (JsonUtils.PlanPurchagePojo)args;

        // Needs at least three plans, each with at least three PlanDetail entries, or indexing
        // throws; extra entries are ignored. Details 0, 1 and 2 go to the month, six-month and
        // year fields.
        JsonUtils.VipClubPojo[] Viplist = Plan.VipPlan;
        TextMonth1.text = Viplist[0].PlanDetail[0].Amt;
        TextSixMonth1.text = Viplist[0].PlanDetail[1].Amt;
        TextYear1.text = Viplist[0].PlanDetail[2].Amt;
        TextCoinLimt1.text = Viplist[0].CoinLimit;
        TextMobile1.text = Viplist[0].ContactNo;

        TextMonth2.text = Viplist[1].PlanDetail[0].Amt;
        TextSixMonth2.text = Viplist[1].PlanDetail[1].Amt;
        TextYear2.text = Viplist[1].PlanDetail[2].Amt;
        TextCoinLimt2.text = Viplist[1].CoinLimit;
        TextMobile2.text = Viplist[1].ContactNo;

        TextMonth3.text = Viplist[2].PlanDetail[0].Amt;
        TextSixMonth3.text = Viplist[2].PlanDetail[1].Amt;
        TextYear3.text = Viplist[2].PlanDetail[2].Amt;
        TextCoinLimt3.text = Viplist[2].CoinLimit;
        TextMobile3.text = Viplist[2].ContactNo;


    }
}
