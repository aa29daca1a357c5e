/*
 * Turns in-game menu button clicks into notifications. Exit lobby and switch table post this
 * class's constants, while store and settings ask another popup to open. The close paths post
 * PopupHandler.CLOSE_OVERLAY. The store and settings paths only deactivate, which leaves the
 * overlay up for the popup they open.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class MenuPopup : MonoBehaviour {

    public Button CloseButton;
    public Button SwitchTableButton;
    public Button StoreButton;
    public Button SettingsButton;
    public Button ExitLobbyButton;
    public const string EXIT_LOBBY = "MenuPopup.Exit_Lobby";
    public const string SWITCH_TABLE = "MenuPopup.Switch_Table";
    public const string DISABLE_SWITCH_TABLE = "MenuPopup.Disable_Switch_Table";

    // Use this for initialization
    void Start () {
        CloseButton.onClick.AddListener(HidePopup);

        ExitLobbyButton.onClick.AddListener(() =>
        {
            // Hides first, so the overlay close is posted before the exit request.
            HidePopup();
            NotificationExtensions.PostNotification(this, MenuPopup.EXIT_LOBBY);
        });
        SwitchTableButton.onClick.AddListener(()=> {
            HidePopup();
            NotificationExtensions.PostNotification(this, MenuPopup.SWITCH_TABLE);
        });
        StoreButton.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            NotificationExtensions.PostNotification(this, "ShowStorePopup");
        });
        SettingsButton.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
            NotificationExtensions.PostNotification(this, "ShowSettingPopup");
        });
    }

    public void HidePopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, PopupHandler.CLOSE_OVERLAY);
    }

    public void DisableSwitchTable()
    {
        // Nothing in this class makes the button interactable again.
        SwitchTableButton.interactable = false;
    }
}
