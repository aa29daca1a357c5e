/*
 * Shows and hides the buy panel and hides its text label once a "dataRecive" notification arrives.
 * The list builders post that notification after they create their cells.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyPopup : MonoBehaviour {

	public Button btnClose;
	public Text text;
	public const string dataRecive = "dataRecive";

	void OnEnable()
	{
		// Subscribing only while enabled means a notification posted while the panel is inactive
		// leaves the label as it was.
		this.AddObserver (DataGet, dataRecive);
	}

	void OnDisable()
	{
		this.RemoveObserver (DataGet, dataRecive);
	}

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

	public void DataGet(object sender, object args)
	{
		text.gameObject.SetActive (false);
	}
}
