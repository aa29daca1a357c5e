/*
 * Builds a horizontal list of five placeholder cells under this object on Start. It sizes the
 * Content rect to fit them and wires each cell's button to log its index. It then posts
 * "dataRecive", which the popups observing that name use to hide their text label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RangeScript : MonoBehaviour {

	public const string GetBuyList = "GetBuyList";
	public GameObject CellPrefab;
	public GameObject Content;
	private int rowCount;
	private int itemCount;


	private int ContentWidth;
	private int columCount=3;
	private int ContentHeight=667;
	private List<GameObject> list = new List<GameObject> ();
	private List<string> PurchageListlist = new List<string>();

	void Start ()
	{
		Generatelist();
	}
	void Update () {
	}


	public void Generatelist()
	{
		if (list.Count > 0) {
			PurchageListlist.Clear ();
			for (int i = 0; i < list.Count; i++) {
				GameObject obj = list [i];
				GameObject.Destroy (obj);
			}
		}
		// The count is fixed at 5, so the width works out to 240 × 5 = 1200 by a height of 667.
		itemCount = 5;
		if (itemCount > 1) {
			ContentWidth = 240 * itemCount;
		} else {
			ContentWidth = 240;
		}
		//Content width
		RectTransform rt = Content.GetComponent<RectTransform> ();
		if (rt != null) {
			rt.sizeDelta = new Vector2 (ContentWidth, ContentHeight);
		}
		//Add List item on layout
		for (int i = 0; i < itemCount; i++) {
			GameObject go = Instantiate (CellPrefab);
			AddListenerToButton (go, i);
			go.transform.SetParent (this.gameObject.transform, false);
			list.Add (go);
		}

		// Posting only after every cell exists means listeners see the finished list.
		this.PostNotification ("dataRecive");
	}
		
	public void AddListenerToButton(GameObject obj,int possition)
	{
		// The lambda captures possition, so each cell reports the index it was created with.
		obj.GetComponent<Button> ().onClick.AddListener (() => {
			OnClickedButton(possition);
		});
	}

	void OnClickedButton(int i)
	{
		Debug.Log ("Clicked Button: " + i);
	}

	public void OnItemClikResponse(int Possition)
	{
		Debug.Log ("Click position= " + Possition.ToString());
	}
}
