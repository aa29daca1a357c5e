/*
 * Shows a reconnecting popup whose dot label cycles from one to five dots, stepping every 0.2
 * seconds, while the popup is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ReconnectPopup : MonoBehaviour {

	public Text Dots;

	public void Show(){
		gameObject.SetActive (true);
	}
	public void Hide(){
		gameObject.SetActive (false);
	}

	void OnEnable()
	{
		// Every enable starts a fresh coroutine, and Unity stops it when the object is
		// deactivated.
		StartCoroutine (AnimateDots());
	}

	IEnumerator AnimateDots()
	{
		int count = 1;
		while (true) {
			yield return new WaitForSeconds (0.2f);
			Dots.text = new string('.',count);

			// The count goes 1, 2, 3, 4, 5 and then back to 1.
			if (count == 5) {
				count = 1;
			} else {
				count++;
			}
		}

	}
}
