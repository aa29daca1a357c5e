/*
 * Rebuilds an inbox list whenever a "GetNotificationList" notification arrives, and listens only
 * while the component is enabled. Each rebuild destroys the earlier cells, posts "ListNotEmpty" or
 * "ListIsEmpty", resizes Content and creates one button cell per message. Clicking a cell posts
 * "SendInboxRead" with that item's data.
 */
using System;
using System.Collections.Generic;
using JsonData;
using UnityEngine;

	public class NotificationListScript : MonoBehaviour
	{
		public const string GetNotificationList = "GetNotificationList";

		public GameObject CellPrefab;
		public GameObject Content;
		private int rowCount;
		private int ContentHeight;
		private int columCount = 1;
		private int itemCount = 10;

		private List<GameObject> list = new List<GameObject>();
		private List<String> PurchageListlist = new List<String>();

		void OnEnable()
		{
			this.AddObserver(Generatelist, GetNotificationList);
		}

		void OnDisable()
		{
			this.RemoveObserver(Generatelist, GetNotificationList);
		}

		void Start()
		{
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		public void Generatelist(object sender, object args)
		{
			if (list.Count > 0) {
				PurchageListlist.Clear();
				for (int i = 0; i < list.Count; i++) {
					GameObject obj = list [i];
					Destroy (obj);
				}
				list.Clear ();
			}

			// args must be a JsonUtils.InboxData array; any other type makes this cast throw.
			JsonUtils.InboxData[] finaldata = (JsonUtils.InboxData[])args;
			Debug.Log ("Plan Count" + finaldata.Length.ToString ());

			// Emptiness is judged only by the first entry's Id.
			if (finaldata.Length > 0 && !String.IsNullOrEmpty(finaldata[0].Id)) {
				this.PostNotification ("ListNotEmpty");
			} else {
				this.PostNotification ("ListIsEmpty");				
			}
		
			itemCount = finaldata.Length;
			// With fewer than 5 items the height is fixed at 720; otherwise it is 165 per row with
			// one column, so 8 items give 1320. Entries without a Msg still count toward the
			// height.
			if (itemCount < 5) {
				ContentHeight = 720;
			} else {
				rowCount = itemCount / columCount;
				ContentHeight = 165 * rowCount;
			}

			RectTransform contentSize = Content.GetComponent<RectTransform> ();
			if (contentSize != null) {
				contentSize.sizeDelta = new Vector2 (contentSize.rect.width, ContentHeight);
			}

			for (int i = 0; i < itemCount; i++) {
				if (!String.IsNullOrEmpty (finaldata [i].Msg)) {
					GameObject newCell = Instantiate (CellPrefab);
					this.AddListenerToButton (newCell, i, finaldata [i]);
					// Cells go under this object, not under Content; false keeps the prefab's
					// local layout values.
					newCell.transform.SetParent (gameObject.transform, false);                      
			
					NotificationListItemScript script = newCell.GetComponent<NotificationListItemScript> ();
					script.SetDetailOfOffer (finaldata [i], i);
					list.Add (newCell);
				}
			}
		}

		public void AddListenerToButton(GameObject obj,int possition,JsonUtils.InboxData data)
		{
			// The lambda captures this call's own parameters, so each cell reports its own index
			// and data.
			obj.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => OnClickedButton(possition,data));
		}

		void OnClickedButton(int i,JsonUtils.InboxData data)
		{      
			Debug.Log("Clicked Button: " + i);
			this.PostNotification ("SendInboxRead",data);
		}
	}
