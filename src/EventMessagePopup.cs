/*
 * Shows a text message in a popup together with its parent overlay; the OK button hides both
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using JsonData;

public class EventMessagePopup : MonoBehaviour
{



	public Button OkButton;
	public Text Message;

	void Start()
	{
		OkButton.onClick.AddListener(()=> {

			this.gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		});
	}


	public void Show (string message)
	{
		transform.parent.gameObject.SetActive(true);
		this.gameObject.SetActive(true);
		Message.text = message;
	}
}
