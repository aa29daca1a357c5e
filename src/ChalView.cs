/*
 * Animates a bet view toward a target position, then fades it out and resets it for reuse.
 * initChalView places the view at startPosition and works out a fixed step per frame.
 * startChipCollectAnimation shows the view and sets isChipCollect, which Update polls to move it.
 * Arriving within 0.1 units schedules the stop, which fires "chipCollectFinish" and starts the
 * hide animation. chalViewHideAnimFinished then restores the colours, hides the object and moves
 * it back to startPosition.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChalView : MonoBehaviour
{
	
	public Text textChalMode;
	public Text textChalAmount;
	public GameObject chalBottomPanel;
	public Image chalChipIconImage;

	public bool isDynamicPosition = false;
	public bool isChipCollect = false;

	public Vector3 startPosition;
	public Vector3 targetPosition;

	private float distance_delta;
	void Start ()
	{

		// The Animator stays off until startChalViewHideAnimation turns it on, so it cannot move
		// or fade the view while Update is driving it.
		Animator a = GetComponent<Animator>();
		a.enabled = false;

	}

	public void initChalView()
	{
		this.transform.position = startPosition;
		distance_delta = Vector3.Distance(startPosition, targetPosition);
		// Dividing by 1/deltaTime is the same as multiplying by deltaTime, so the step uses the
		// frame time of the call. For example, a distance of 10 with deltaTime 0.02 gives 0.2 per
		// Update, which takes 50 frames at that rate.
		distance_delta = distance_delta / (1 /  Time.deltaTime);
	}

	//Update is called once per frame
	void Update ()
	{
		if (isChipCollect) {
			this.transform.position = Vector3.MoveTowards(this.transform.position, this.targetPosition, distance_delta);
			if (Vector3.Distance (this.gameObject.transform.position, this.targetPosition) < 0.1f) {
				// While the view is within range, this schedules another stop on every frame until
				// the first stop clears isChipCollect.
				Invoke("stopChipCollectAnimation", 0.1f);
			}
		}
	}

	public void startChipCollectAnimation()
	{
		this.gameObject.SetActive (true);
		isChipCollect = true;
	}

	public void stopChipCollectAnimation()
	{
		// The guard makes later scheduled calls do nothing once the first has run.
		if (isChipCollect) {
			isChipCollect = false;
			EventManager.TriggerEvent("chipCollectFinish");
			startChalViewHideAnimation ();
		}
	}

	public void startChalViewHideAnimation()
	{
		Animator a = GetComponent<Animator>();
		a.enabled = true;
		a.Play("ChalViewHide State");
	}

	/// <summary>
	/// Returns the view to its resting state, so initChalView and startChipCollectAnimation can run
	/// it again.
	/// </summary>
	public void chalViewHideAnimFinished()
	{
		Image chalBottomPanelImage = chalBottomPanel.GetComponent<Image>();
		Color c1 = textChalMode.color;
		Color c2 = textChalAmount.color;
		Color c3 = chalBottomPanel.GetComponent<Image>().color;
		Color c4 = chalChipIconImage.color;

		// Each colour keeps its RGB, and only its alpha is replaced.
		textChalMode.color = new Color(c1.r, c1.g, c1.b, 255);
		textChalAmount.color = new Color(c2.r, c2.g, c2.b, 255);
		chalBottomPanelImage.color = new Color(c3.r, c3.g, c3.b, 255);
		chalChipIconImage.color = new Color(c4.r, c4.g, c4.b, 255);

		this.gameObject.SetActive (false);
		isChipCollect = false;
		this.gameObject.transform.position = startPosition;
	}
}
