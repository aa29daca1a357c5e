/*
 * Builds a grid of purchase-plan cells whenever the GetBuyList notification arrives. The payload's
 * NormalPlan array is kept in plan, and its store keys are handed to IAPPurchaser so purchasing
 * can be set up. The Content rect is resized to fit the rows, and one CellPrefab instance per plan
 * is parented under this object. Each cell's button is bound to its index, so a click posts
 * BeforPurchageClick with that plan's PlanId and asks IAPPurchaser to buy the matching store key.
 * plan, PurchageListlist and the spawned cells must stay index-aligned for clicks to pick the
 * right product.
 */
using System.Collections.Generic;
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class BuyListScript : MonoBehaviour
{
    /// <summary>
    /// Notification name Generatelist listens for; its payload must be a
    /// JsonUtils.PlanPurchagePojo.
    /// </summary>
    public const string GetBuyList = "GetBuyList";
    public GameObject CellPrefab;
    private int columCount = 3;
    public GameObject Content;
    private int rowCount;
    private int itemCount = 0;
    private int ContentHeight;

    private JsonUtils.GetBuyPlan[] plan;

    /// <summary>
    /// Cells spawned by the last Generatelist call, destroyed before the next build.
    /// </summary>
    private List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// Store keys in the same order as plan, so one click index selects both the PlanId and the
    /// product.
    /// </summary>
    private List<string> PurchageListlist = new List<string>();

    /// <summary>
    /// Listening is tied to the enabled state, so GetBuyList notifications posted while this list
    /// is disabled are missed.
    /// </summary>
    void OnEnable()
    {
        this.AddObserver(Generatelist, GetBuyList);
    }

    void OnDisable()
    {
        this.RemoveObserver(Generatelist, GetBuyList);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Generatelist(object sender, object args)
    {
        // A rebuild discards the previous cells and keys; Unity's Destroy takes effect at the end
        // of the frame, so old cells linger until then.
        if (list.Count > 0)
        {
            PurchageListlist.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject gameObject = list[i];
                Destroy(gameObject);
            }
            list.Clear();
        }

        // A payload of any other type throws InvalidCastException here.
        JsonUtils.PlanPurchagePojo purchasePlans = (JsonUtils.PlanPurchagePojo)args;

        plan = purchasePlans.NormalPlan;

        Debug.Log("Plan Count" + plan.Length);

        for (int j = 0; j < plan.Length; j++)
        {
            PurchageListlist.Add(plan[j].StoreKey);
        }

        IAPPurchaser.Instance.InitializePurchasing(PurchageListlist, plan);


        // For example, 7 plans give rowCount 7/3 = 2 and height 950; the remainder 1 then raises
        // rowCount to 3 and height to 1400. 6 plans stay at 2 rows and 950, and fewer than 3 plans
        // use a fixed 810.
        itemCount = plan.Length;
        if (itemCount < columCount)
        {
            rowCount = 1;
            ContentHeight =  810;
        }
        else
        {
            rowCount = itemCount / columCount;
            ContentHeight = 450 * rowCount +  50;
        }

        if (itemCount >= columCount && itemCount % columCount > 0)
        {
            rowCount += 1;
            ContentHeight = 450 * rowCount +  50;
        }

        // Only the height changes; the width keeps the rect's current width.
        RectTransform rectTransform = Content.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.rect.width, ContentHeight);
        }

        for (int i = 0; i < itemCount; i++)
        {
            GameObject cell = Instantiate(CellPrefab);
            AddListenerToButton(cell, i);
            // Passing false keeps the prefab's local layout values instead of its world position.
            cell.transform.SetParent(gameObject.transform, false);
            VipBuyItemScript mycell = cell.GetComponent<VipBuyItemScript>();

            mycell.SetDetailOfOffer(plan[i]);


            list.Add(cell);
        }
        this.PostNotification("dataRecive");
    }

    //------------------Code For Responses-------------------
    public void AddListenerToButton(GameObject obj, int possition)
    {
        // Each call captures its own possition, so every button keeps the index it was created
        // with.
        obj.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickedButton(possition);
        });
    }
    
    private void OnClickedButton(int i)
    {

        Debug.Log("Clicked Button: " + i);

        this.PostNotification("BeforPurchageClick", plan[i].PlanId);

        IAPPurchaser.Instance.BuyProduct(PurchageListlist[i]);
    }

    public void OnItemClikResponse(int Possition)
    {
        Debug.Log("Click position= " + Possition);

    }
}
