/*
 * Popup whose OK button opens the app's store page: the Google Play listing on Android, a web page
 * on iPhone, and nothing on other platforms. Show only activates it, and SetMessage only sets its
 * text.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using JsonData;

public class UpdatepopupScript: MonoBehaviour
{



	public Button OkButton;
	public Text Message;
	void Start()
	{
		OkButton.onClick.AddListener(()=> {

            if (Application.platform == RuntimePlatform.Android)
            {
                //Android refers to Google Play
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame&hl=en_IN");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                 Application.OpenURL("http://www.google.com");
            }

        });
	}


	public void Show ()
	{
		this.gameObject.SetActive(true);
	}

	public void SetMessage(string Msg)
	{
		Message.text = Msg;
	}
}
