/*
 * Blocking popup. Pressing OK hides it and posts HideMainOverlay followed by ExitToSeen; Show
 * reactivates it and SetMessage replaces its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockPopupScript : MonoBehaviour {

    public Button OkButton;

    public Text Message;
 
	void Start () {

        this.OkButton.onClick.AddListener(delegate {
            this.gameObject.SetActive(false);
            this.PostNotification("HideMainOverlay");
            this.PostNotification("ExitToSeen");
        });


	}

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void SetMessage(string Msg)
    {
        Message.text=Msg;
    }
	
}
