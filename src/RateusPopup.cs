using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds close and submit references; no behaviour is wired here.
/// </summary>
public class RateusPopup : MonoBehaviour {

    public Button btnClose;
    public Button btnSubmit;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
