/*
 * Informational popup: SetMessage sets the text and Show activates it. The OK button deactivates
 * the popup and posts HideMainOverlay, which makes ChoosePopScript hide its backdrop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComingSoonScript : MonoBehaviour {
    public Button OkButton;
    public Text Message;
    // Use this for initialization
    void Start () {

        OkButton.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            this.PostNotification("HideMainOverlay");
        });
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void SetMessage(string Msg)
    {
        Message.text = Msg;
    }
}
