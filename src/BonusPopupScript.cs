/*
 * Bonus-coin popup. SetMessage stores the bonus data and shows its formatted coin count. Pressing
 * OK hides the popup and posts HideMainOverlay, then AddBonusData carrying the stored data.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using JsonData;

public class BonusPopupScript : MonoBehaviour {

    public Button OkButton;

    public Text Message;

    /// <summary>
    /// Null until SetMessage runs, so pressing OK before that passes null as the AddBonusData
    /// payload.
    /// </summary>
    private JsonUtils.CommonBonusPojo CommonBonusPojos;

	void Start () {

        this.OkButton.onClick.AddListener(delegate {
            this.gameObject.SetActive(false);
            this.PostNotification("HideMainOverlay");
            this.PostNotification("AddBonusData",CommonBonusPojos);
            
        });


	}

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void SetMessage(JsonUtils.CommonBonusPojo CommonBonusPojo)
    {
        CommonBonusPojos=CommonBonusPojo;
        string Msg="You Get "+CommonUtils.FormatScore(CommonBonusPojo.BonusCoins)+" Bonus Coins.";
        Message.text = Msg;
    }
	
}
