using UnityEngine;
using UnityEngine.UI;

public class LoadingView : MonoBehaviour
{

    public Text loadingText;
    public Image loadingImage;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // Lerp with t = 1 returns the target outright, so the spinner turns 10 degrees clockwise
        // per physics step, e.g. 500 degrees a second at a 0.02 s step.
        loadingImage.transform.rotation = Quaternion.Lerp(loadingImage.transform.rotation, Quaternion.Euler(0, 0, loadingImage.transform.rotation.eulerAngles.z - 10), 1);
    }

}
