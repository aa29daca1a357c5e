/*
 * Shows and hides the about panel; closing it from its button also posts "HideMainOverlay" so the
 * shared overlay is dismissed.
 */
using UnityEngine;
using UnityEngine.UI;
public class AboutUsPopup : MonoBehaviour {

	public Button btnClose;

	public void ShowAboutUsPopup ()
	{
		gameObject.SetActive (true);
	}

	public void HideAboutUsPopup ()
	{
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}

	void Start () {
		btnClose.onClick.AddListener (HideAboutUsPopup);
	}
}
