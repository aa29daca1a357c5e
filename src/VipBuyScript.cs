/*
 * Shows the VIP panel, and hides it again from either of its two buttons. Every hide posts
 * "HideMainOverlay" so the shared overlay is dismissed as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipBuyScript : MonoBehaviour {

	public Button ClosButton;
	public Button Test;

	public void ShowSettingPopup ()
	{
		gameObject.SetActive (true);
	}

	public void HideVipPopup ()
	{
		
		gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}

	void Start () {
		// Both listeners repeat the steps in HideVipPopup.
		ClosButton.onClick.AddListener (() => {
			gameObject.SetActive (false);
			this.PostNotification("HideMainOverlay");
		});
		Test.onClick.AddListener (() => {
			gameObject.SetActive (false);
			this.PostNotification("HideMainOverlay");
		});
	}
}
