/*
 * Runs the redeem-code popup. Enter posts the typed code as "EnterCodeTableData" and clears the
 * field. The three result notifications then decide the next step: success closes the popup, and
 * an already-used or invalid code shows the returned status text as the error.
 */
using UnityEngine;
using UnityEngine.UI;
public class EnterCodepopupScript : MonoBehaviour {

	/// <summary>
	/// These constants are notification names that this popup listens for while it is enabled.
	/// </summary>
	public const string SuccessRedeem = "SuccessRedeem";
	public const string AlreadyRedeem = "AlreadyRedeem";
	public const string InvalidCode = "InvalidCode";
	public Button CloseButton,EnterButton;
	public Text EnterCodeText,ErrorMessageText;

	void OnEnable()
	{
		this.AddObserver (RedeemSuccessfull, SuccessRedeem);
		this.AddObserver (RedeemAlreadyCode, AlreadyRedeem);
		this.AddObserver (InvalidRedeemCode, InvalidCode);
	}

	void OnDisable()
	{
		this.RemoveObserver (RedeemSuccessfull, SuccessRedeem);
		this.RemoveObserver (RedeemAlreadyCode, AlreadyRedeem);
		this.RemoveObserver (InvalidRedeemCode, InvalidCode);
	}

	void Start () {
		CloseButton.onClick.AddListener (HideEnterCodepopup);
		EnterButton.onClick.AddListener(EnterCodeButton);
		// The error label starts blank and is only filled when a failure notification arrives.
		ErrorMessageText.text = string.Empty;
	}

	void Update () {

	}

	public void HideEnterCodepopup ()
	{
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}


	public void EnterCodeButton()
	{
		string code = EnterCodeText.text;
		// An empty code posts nothing, so no request starts.
		if (!string.IsNullOrEmpty (code)) 
		{
			this.PostNotification ("EnterCodeTableData",code);
			EnterCodeText.text = string.Empty;
		}
	}

	public void RedeemSuccessfull(object sender, object args)
	{
		HideEnterCodepopup ();
	}

	public void RedeemAlreadyCode(object sender, object args)
	{
		// args must be a RefrralCodeData, or the cast throws. The popup stays open so the user can
		// try another code.
		var CodeData = (JsonData.JsonUtils.RefrralCodeData)args;
		ErrorMessageText.text=CodeData.Status;
	}

	public void InvalidRedeemCode(object sender, object args)
	{
		var CodeData = (JsonData.JsonUtils.RefrralCodeData)args;
		ErrorMessageText.text=CodeData.Status;
	}

}
