/*
 * Fills four table-rule labels: boot amount, max blind, max chaal and max pot. The values come
 * either from the current table's rules or from the common data entry for a chosen game type.
 * Closing hides the popup and posts CLOSE_OVERLAY.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class InfoPopup : MonoBehaviour {

	public Button CloseButton;
	public Text BootAmountText, MaxBlindText, MaxChaalText, MaxPotText;

	void Start () {
		CloseButton.onClick.AddListener (HidePopup);
	}

	void Update () {
		
	}

	public void HidePopup()
	{
		gameObject.SetActive (false);
		this.PostNotification (PopupHandler.CLOSE_OVERLAY);
	}

	public void SetValues()
	{
		// With no current table rules, the labels keep whatever values they showed before.
		TableRules tablerules = PlayerConfig.getTableRules();
		if (tablerules == null) {
			return;
		}
		BootAmountText.text = "Boot Amount : " + CommonUtils.FormatScore (tablerules.BootAmt);
		MaxBlindText.text = "Max Blind : " + tablerules.MaxBlind;
		// A limit of "-1" is shown as "No Limit". Any other value goes through
		// CommonUtils.FormatScore, so "-1" becomes "Max Chaal : No Limit".
		if (tablerules.MaxChaal.Equals("-1")) {
			MaxChaalText.text = "Max Chaal : No Limit";
		}else{
			MaxChaalText.text = "Max Chaal : " + CommonUtils.FormatScore(tablerules.MaxChaal);
		}
		// MaxPot is turned into a string before the same "-1" test, so the check works whatever
		// type the field holds.
		if (tablerules.MaxPot.ToString().Equals("-1")) {
			MaxPotText.text = "Max Pot : No Limit";
		}else{
			MaxPotText.text = "Max Pot : " + CommonUtils.FormatScore(tablerules.MaxPot);
		}
	}

	/// <summary>
	/// The game type picks a fixed index into commondata.tablerules: NORMAL 0, OPEN 1, PRIVATE 2
	/// and JOKER 3. JOKER therefore needs at least four entries. A type not listed leaves the
	/// labels unchanged.
	/// </summary>
	public void SetValues(GameType Type)
	{
		JsonData.JsonUtils.CommonUserDataPojo commondata = PlayerConfig.GetCommonData ();
		JsonData.JsonUtils.TableInfo[] tableinfo =commondata.tablerules;
		switch (Type) {
		case GameType.NORMAL_TABLE:
			// The normal table has no "-1" check, so its limits are always formatted as numbers.
			BootAmountText.text = "Boot Amount : " + CommonUtils.FormatScore (tableinfo[0].BootAmount);
			MaxBlindText.text = "Max Blind : " +tableinfo[0].MaxBlind;
			MaxChaalText.text = "Max Chaal : " + CommonUtils.FormatScore(tableinfo[0].MaxChaal);
			MaxPotText.text = "Max Pot : " + CommonUtils.FormatScore(tableinfo[0].MaxPot);
			break;
		case GameType.OPEN_TABLE:
			BootAmountText.text = "Boot Amount : " + CommonUtils.FormatScore (tableinfo[1].BootAmount);
			MaxBlindText.text = "Max Blind : " +tableinfo[1].MaxBlind;
			if (tableinfo[1].MaxChaal.Equals("-1")) {
				MaxChaalText.text = "Max Chaal : No Limit";
			}else{
				MaxChaalText.text = "Max Chaal : " + CommonUtils.FormatScore(tableinfo[1].MaxChaal);
			}
			if ( tableinfo[1].MaxPot.Equals("-1")) {
				MaxPotText.text = "Max Pot : No Limit";
			}else{
				MaxPotText.text = "Max Pot : " + CommonUtils.FormatScore(tableinfo[1].MaxPot);
			}
			break;
		case GameType.PRIVATE_TABLE:
			BootAmountText.text = "Boot Amount : " + CommonUtils.FormatScore (tableinfo[2].BootAmount);
			MaxBlindText.text = "Max Blind : " +tableinfo[2].MaxBlind;
			if (tableinfo[2].MaxChaal.Equals("-1")) {
				MaxChaalText.text = "Max Chaal : No Limit";
			}else{
				MaxChaalText.text = "Max Chaal : " + CommonUtils.FormatScore(tableinfo[2].MaxChaal);
			}
			if (tableinfo[2].MaxPot.Equals("-1")) {
				MaxPotText.text = "Max Pot : No Limit";
			}else{
				MaxPotText.text = "Max Pot : " + CommonUtils.FormatScore(tableinfo[2].MaxPot);
			}
			break;
		case GameType.JOKER_TABLE:
			BootAmountText.text = "Boot Amount : " + CommonUtils.FormatScore (tableinfo[3].BootAmount);
			MaxBlindText.text = "Max Blind : " +tableinfo[3].MaxBlind;
			if (tableinfo[3].MaxChaal.Equals("-1")) {
				MaxChaalText.text = "Max Chaal : No Limit";
			}else{
				MaxChaalText.text = "Max Chaal : " + CommonUtils.FormatScore(tableinfo[3].MaxChaal);
			}
			if (tableinfo[3].MaxPot.Equals("-1")) {
				MaxPotText.text = "Max Pot : No Limit";
			}else{
				MaxPotText.text = "Max Pot : " + CommonUtils.FormatScore(tableinfo[3].MaxPot);
			}
			break;
		}
	}
}
