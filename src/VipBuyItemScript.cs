/*
 * Fills one VIP offer cell with a buy plan's coin and hammer totals and its price.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipBuyItemScript: MonoBehaviour {


	public Text CoinText,HammerText,AmountText;
	void Start () {}
	void Update () {}


	public void SetDetailOfOffer(JsonData.JsonUtils.GetBuyPlan plane)
	{
		this.CoinText.text =plane.TotalCoins;
		this.HammerText.text =plane.TotalHammer;
		this.AmountText.text = "Rs. "+plane.PlanPrice;
	}

}
