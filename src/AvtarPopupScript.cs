/*
 * Runs the avatar popup. Start wires the close button, which hides the popup and posts
 * HideMainOverlay. While enabled, the popup hides its text when the avatar list posts dataRecive.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class AvtarPopupScript : MonoBehaviour
{
    public const string dataRecive = "dataRecive";
    //Component
    public Button btnClose;
    public Text text;

    private void OnEnable()
    {
        // The observer is registered only while enabled, so a dataRecive posted while the popup is
        // inactive is missed.
        this.AddObserver(DataGet, dataRecive);
    }
    private void OnDisable()
    {
        this.RemoveObserver(DataGet, dataRecive);
    }
    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);

    }

    public void HideBuyPopup()
    {
        this.gameObject.SetActive(false);
        this.PostNotification("HideMainOverlay");
    }


    // Start is called before the first frame update
    void Start()
    {
        btnClose.onClick.AddListener(HideBuyPopup);


    }

    // Update is called once per frame
    void Update()
    {


    }

    public void DataGet(object sender, object args)
    {
        text.gameObject.SetActive(false);
    }
}
