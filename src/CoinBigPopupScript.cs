/*
 * Simple message popup: SetMessage fills the text and Show activates it. OK deactivates it and
 * posts HideMainOverlay, so ChoosePopScript hides the backdrop as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBigPopupScript : MonoBehaviour
{
    public Button OkButton;
    public Text Message;

    void Start()
    {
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
