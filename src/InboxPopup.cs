/*
 * Closes the inbox panel from its button and shows or hides the "current request" label on
 * ListIsEmpty and ListNotEmpty notifications.
 */
using UnityEngine;
using UnityEngine.UI;
public class InboxPopup : MonoBehaviour {

	public const string ListIsEmpty = "ListIsEmpty";
	public const string ListNotEmpty = "ListNotEmpty";
	public Button btnClose, btnFaceBookSignIn;
	public Text CurrentRequestText;

	void OnEnable() 
	{ 
		this.AddObserver(GetListEmpty, ListIsEmpty);
		this.AddObserver(GetListNotEmpty, ListNotEmpty);
	} 

	void OnDisable() 
	{ 
		this.RemoveObserver(GetListEmpty, ListIsEmpty);
		this.RemoveObserver(GetListNotEmpty, ListNotEmpty);
	} 

	void Start () {
		btnClose.onClick.AddListener (HideInboxPopup);
	}

	public void HideInboxPopup ()
	{
		this.gameObject.SetActive (false);
		this.PostNotification ("HideMainOverlay");
	}

	/// <summary>
	/// The label is visible only when the list is reported empty, and it is hidden again once items
	/// are reported.
	/// </summary>
	public void GetListEmpty(object sender, object args)
	{
		CurrentRequestText.gameObject.SetActive (true);
	}

	public void GetListNotEmpty(object sender, object args)
	{
		CurrentRequestText.gameObject.SetActive (false);
	}
}
