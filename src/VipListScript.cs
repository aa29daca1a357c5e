/*
 * Rebuilds the purchase grid whenever a GetBuyList notification delivers an array of buy plans. It
 * destroys the old cells and collects each plan's StoreKey. It starts IAP initialisation with
 * those keys, sizes the Content height for three columns, and creates one BuyItemScript cell per
 * plan. A click on a cell buys the product whose key is at that cell's index. Finally it posts
 * "dataRecive" so the popups observing that name hide their text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class VipListScript : MonoBehaviour {

	public const string GetBuyList = "GetBuyList";
	public GameObject CellPrefab;
	public GameObject Content;
	private int rowCount;
	private int itemCount;


	int ContentHeight=0;
	private int columCount=3;
	private List<GameObject> list = new List<GameObject> ();
	private List<string> PurchageListlist = new List<string>();

	void OnEnable()
	{
		this.AddObserver (Generatelist, GetBuyList);
	}

	void OnDisable()
	{
		this.RemoveObserver (Generatelist, GetBuyList);
	}

	void Start ()
	{
	}

	void Update () {

	}

	public void Generatelist(object sender, object args)
	{
		// Old cells are destroyed and forgotten before the new plans are laid out, so repeated
		// notifications do not stack cells.
		if (list.Count > 0) {
			PurchageListlist.Clear ();
			for (int i = 0; i < list.Count; i++) {
				GameObject obj = list [i];
				GameObject.Destroy (obj);
			}
			list.Clear ();
		}
		// args must be a GetBuyPlan array, or the cast throws.
		var plans = (JsonData.JsonUtils.GetBuyPlan[] )args;
		Debug.Log ("Plan Count"+plans.Length);
		for (int i = 0; i < plans.Length; i++) 
		{
			// Keys are added in plan order, so key i belongs to cell i.
			PurchageListlist.Add (plans[i].StoreKey);
		}
		IAPPurchaser.Instance.InitializePurchasing (PurchageListlist,plans);
		itemCount = plans.Length;
		#pragma warning disable
		// Fewer than three plans use one row of height 810. Otherwise the row count rounds up, and
		// the height is 450 × rows + 50. For example, 7 plans give 7 / 3 = 2, and the remainder of
		// 1 makes 3 rows, or 1400.
		if (itemCount < columCount) {
			rowCount = 1;
			ContentHeight= 810;
		} else {
			rowCount = itemCount / columCount;
			ContentHeight = 450 * rowCount +50;
		}
		if (itemCount >= columCount && itemCount % columCount > 0) {
			rowCount++;
			ContentHeight = 450 * rowCount +50;
		}
		//Content width
		RectTransform rt = Content.GetComponent<RectTransform> ();
		if (rt != null) {
			// Only the height changes; the rect keeps its current width.
			rt.sizeDelta = new Vector2 (rt.rect.width, ContentHeight);
		}
		//Add List item on layout
		for (int i = 0; i < itemCount; i++) {
			GameObject go = Instantiate (CellPrefab);
			AddListenerToButton (go, i);
			go.transform.SetParent (this.gameObject.transform, false);
			// The cell prefab must carry a BuyItemScript for its labels to be filled.
			BuyItemScript script = go.GetComponent<BuyItemScript> ();
			script.SetDetailOfOffer (plans[i]);
			list.Add (go);
		}

		this.PostNotification ("dataRecive");
	}
		

	public void AddListenerToButton(GameObject obj,int possition)
	{
		obj.GetComponent<Button> ().onClick.AddListener (() => {
			OnClickedButton(possition);
		});
	}

	void OnClickedButton(int i)
	{
		Debug.Log ("Clicked Button: " + i);
		// The index comes from the cell's captured position and selects the matching store key.
		IAPPurchaser.Instance.BuyProduct(PurchageListlist[i]);
	}

	public void OnItemClikResponse(int Possition)
	{
		Debug.Log ("Click position= " + Possition.ToString());
	}
}
