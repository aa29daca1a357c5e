/*
 * Shows a gift offer. SetMessage copies the offer and total coin and hammer counts into a
 * CommonBonusPojo and shows the offer text. OK closes the popup, posts HideMainOverlay, and then
 * posts AddBonusData with that pojo.
 */
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class GiftPopupScript : MonoBehaviour {

    public Button OkButton;
    public Text Message;

    /// <summary>
    /// A single instance that each SetMessage overwrites, so OK always posts the values of the most
    /// recent gift.
    /// </summary>
    JsonUtils.CommonBonusPojo CommonBonusPojos = new JsonUtils.CommonBonusPojo();
    // Use this for initialization
    void Start () {

        OkButton.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            
            this.PostNotification("HideMainOverlay");
            this.PostNotification("AddBonusData" , CommonBonusPojos);

        });

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void SetMessage(JsonUtils.GiftPojo data)
    {
        CommonBonusPojos.BonusCoins = data.OfferCoins;
        CommonBonusPojos.BonusHammer = data.OfferHammer;
        CommonBonusPojos.TotalCoins = data.TotalCoins;
        CommonBonusPojos.TotalHammer = data.TotalHammer;
        Message.text = data.OfferMessage;
    }
}
