/*
 * Fills one purchase-offer cell from a buy plan, showing the extra percentage, coin and hammer
 * totals, and the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyItemScript : MonoBehaviour {

	public Text OfferText,CoinText,HammerText,PurchageAmount;
	void Start () {}
	void Update () {}


	/// <summary>
	/// The plan's fields are written as they are, with no formatting; only the labels "% Extra" and
	/// "Buy For Rs. " are added around them.
	/// </summary>
	public void SetDetailOfOffer(JsonData.JsonUtils.GetBuyPlan plane)
	{
		this.OfferText.text =plane.Extra +"% Extra";
		this.CoinText.text =plane.TotalCoins;
		this.HammerText.text =plane.TotalHammer;
		this.PurchageAmount.text = "Buy For Rs. "+plane.PlanPrice;
	}

}
