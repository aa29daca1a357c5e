using UnityEngine;
using UnityEngine.UI;

public class AppLogo : MonoBehaviour {

	public Image bgWheelImage;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// A t of 100 is clamped to 1, so the wheel turns exactly 1 degree each fixed step.
	/// </summary>
	void FixedUpdate(){
		bgWheelImage.transform.rotation = 
			Quaternion.Lerp (bgWheelImage.transform.rotation, 
				Quaternion.Euler (0, 0, bgWheelImage.transform.rotation.eulerAngles.z - 1f), 
				100);
	}
}
