/*
 * Holds the alert's message label and OK and Cancel buttons, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class AlertPopup : MonoBehaviour {

	public Text messageText;
	public Button btnOk, btnCancel;

	void Start () {
		
	}

	void Update () {
		
	}
}
