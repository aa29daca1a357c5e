using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup with one message; SetMessage only sets the text and Show brings it up.
/// </summary>
public class MessagePopupScript : MonoBehaviour
{
	public Text Message;

	public void SetMessage(string Msg)
	{
		Message.text = Msg;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}
}
