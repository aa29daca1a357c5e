using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

/// <summary>
/// Shows or hides the progress loader together with this overlay's own GameObject, with or without
/// a message.
/// </summary>
public class LoginOverlay : MonoBehaviour {

	public ProgressLoader ProgressLoader;

	public void ShowProgres()
	{
		gameObject.SetActive (true);
		ProgressLoader.Show ();
	}

	public void ShowProgress(string Message)
	{
		gameObject.SetActive (true);
		ProgressLoader.Show (Message);
	}

	public void HideProgress()
	{
		gameObject.SetActive (false);
		ProgressLoader.Hide ();
	}
}
