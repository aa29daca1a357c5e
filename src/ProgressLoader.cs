using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ProgressLoader : MonoBehaviour
{

	public Image RotateImage;       // to image to animate
	public Text ProgressTextView;   // progress textview
	private string ProgressText;    // hold current progress text
	private string InitialText;     // initial progress text

	// Use this for initialization
	void Awake()
	{
        ProgressText = ProgressTextView.text;
        InitialText = ProgressTextView.text;
	}

	// Hiding the loader stops its coroutine, so it starts again each time the loader is shown.
	void OnEnable()
	{
        StartCoroutine(AnimateLoadingText());
	}

	void FixedUpdate() { // rotates an image infinitely
        // Lerp with t = 1 returns the target exactly, so each physics step turns the icon 10
        // degrees clockwise; at a 0.02 s fixed step that is 500 degrees per second.
        RotateImage.transform.rotation = Quaternion.Lerp(RotateImage.transform.rotation, Quaternion.Euler(0,0,RotateImage.transform.rotation.eulerAngles.z-10), 1f);
    }

	public void Show()
	{
        ProgressText = InitialText;
        gameObject.SetActive(true);
    }

    public void Show(string Message)
    {
        ProgressText = Message;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // updates the dots once per second
    IEnumerator AnimateLoadingText()
    {
        int i = 1;
        while (true)
        {
            // The dots are rebuilt from the stored message on each tick, so they never pile up and
            // a new message from Show takes effect on the next tick.
            string ProgressString = ProgressText + new string('.', i);
            // Cycles 1, 2, 3 dots, then back to 1.
            if(i == 3)
                i = 1;
            else
                ++i;

            ProgressTextView.text = ProgressString;
            yield return new WaitForSeconds(1);
        }
    }
}
