/*
 * Closes the support popup from its close button, deactivating it and posting "HideMainOverlay".
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportPopup : MonoBehaviour {

    public Button btnClose;

    public void ShowSupportPopup () {
        this.gameObject.SetActive(true);
    }

    public void HideSupportPopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }

    void Start()
    {
        btnClose.onClick.AddListener(HideSupportPopup);
    }
}
