/*
 * Shows and hides the range panel; closing it from its button also posts "HideMainOverlay".
 */
using UnityEngine;
using UnityEngine.UI;
public class RangePopupScript : MonoBehaviour {

	public Button btnClose;

	public void ShowSettingPopup ()
	{
		gameObject.SetActive (true);
	}

	public void HideBuyPopup ()
	{
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}

	void Start () {
		btnClose.onClick.AddListener (HideBuyPopup);
	}

	void Update () {

	}
}
