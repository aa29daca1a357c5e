/*
 * Shows and hides the VIP popup and hides its text label once a "dataRecive" notification arrives.
 * The list builders post that notification after they create their cells.
 */
using UnityEngine;
using UnityEngine.UI;
public class VipPopUpScript : MonoBehaviour {

	public Button btnClose;
	public Text text;
	public const string dataRecive = "dataRecive";
	void OnEnable()
	{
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

	/// <summary>
	/// Hiding the label when the list data arrives means the label is only visible while the list
	/// has not yet been built.
	/// </summary>
	public void DataGet(object sender, object args)
	{
		text.gameObject.SetActive (false);
	}
}
