/*
 * Sends chat messages through the notification system. Text typed into the input field, one of
 * four preset phrases, or a message delivered by a SEND_DEFAULT_MESSAGE notification is posted as
 * SEND_MESSAGE. The popup then closes and posts CLOSE_OVERLAY.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
public class ChatPopup : MonoBehaviour {

	/// <summary>
	/// These strings are the notification names that other components post or observe.
	/// </summary>
	public static readonly string SEND_MESSAGE = "ChatPopUp.SendMessage";
	public static readonly string SEND_DEFAULT_MESSAGE = "ChatPopUp.SendDefaultMessage";

	public Button CloseButton;
	public InputField MessageInput;
	public Button SendMessageButton;
	public Button ChatMessage1;
	public Button ChatMessage2;
	public Button ChatMessage3;
	public Button ChatMessage4;

	void OnEnable() 
	{ 
		this.AddObserver(SendDefaultMessage, SEND_DEFAULT_MESSAGE);
	} 

	void OnDisable() 
	{ 
		this.RemoveObserver(SendDefaultMessage, SEND_DEFAULT_MESSAGE);
	} 

	// Use this for initialization
	void Start () {
		CloseButton.onClick.AddListener (HidePopup);
		SendMessageButton.onClick.AddListener (GetMessageFromInputField);
		// Each lambda passes a constant index, so every preset button maps to its own phrase.
		ChatMessage1.onClick.AddListener (() => SetTextOnMessage(0));
		ChatMessage2.onClick.AddListener (() => SetTextOnMessage(1));
		ChatMessage3.onClick.AddListener (() => SetTextOnMessage(2));
		ChatMessage4.onClick.AddListener (() => SetTextOnMessage(3));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void HidePopup()
	{
		gameObject.SetActive (false);
		this.PostNotification (PopupHandler.CLOSE_OVERLAY);
	}

	public void GetMessageFromInputField()
	{
		string message = MessageInput.text.ToString ();
		// Empty input is ignored, and the popup stays open. Sent text is cleared before the popup
		// hides, so the next opening starts blank.
		if (!string.IsNullOrEmpty (message)) {
			this.PostNotification (SEND_MESSAGE, message);
			MessageInput.text = string.Empty;
			HidePopup ();
		}
	}

	/// <summary>
	/// Presets go through the input field and then through GetMessageFromInputField. An index
	/// outside 0 to 3 leaves the field unchanged but still sends whatever text it already holds.
	/// </summary>
	public void SetTextOnMessage(int position)
	{
		if (position == 0) {
			MessageInput.text = "Please play Blind";
		} else if (position == 1) {
			MessageInput.text = "Please play Fast";
		} else if (position == 2) {
			MessageInput.text = "That's how you win it";
		} else if (position == 3) {
			MessageInput.text = "I Love Unique TeenPatti";
		}
		GetMessageFromInputField ();
	}

	public void SendDefaultMessage(object sender, object args)
	{
		// args must be a ChattingMessage, or the cast throws. This path leaves the input field
		// untouched.
		JsonData.JsonUtils.ChattingMessage message = (JsonData.JsonUtils.ChattingMessage)args;
		this.PostNotification (ChatPopup.SEND_MESSAGE, message.Message);
		HidePopup ();
	}
}
