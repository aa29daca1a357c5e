/*
 * Keeps a checked flag and shows OnSprite or OffSprite on the attached Image to match it. Start
 * calls Reset, so it begins unchecked, and CheckClicked flips the flag and the sprite together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageCheck : MonoBehaviour {

	public Sprite OffSprite;
	public Sprite OnSprite;

	private bool Checked;
	public bool ButtonChecked{
		get{
			return Checked;
		}
		// Setting this changes only the flag, so the sprite can fall out of step.
		set{
			Checked = value;
		}
	}
	void Start () {
		Reset ();
	}
	
	public void CheckClicked () 
	{
		if (Checked)
		{
			gameObject.GetComponent<Image> ().sprite = OffSprite;
			Checked = false;
		} 
		else
		 {
			gameObject.GetComponent<Image> ().sprite = OnSprite;
			Checked = true;

		}
	}

	public bool IsChecked()
	{
		return Checked;
	}


	public void Reset()
	{
		gameObject.GetComponent<Image> ().sprite = OffSprite;
		Checked = false;
	}

	public void ToggleVisibility(bool Show)
	{
		gameObject.SetActive (Show);
	}
	public bool GetVisibility()
	{
		return gameObject.GetActive ();
	}
}
