/*
 * Rebuilds the avatar grid each time GetAvtarList is posted while this object is enabled. It
 * destroys the cells from the previous build, reads the avatar array from the common user data,
 * and sizes the Content panel for three columns. It then creates one cell per avatar under this
 * object. Each cell's click posts UpdateImage with its own avatar, and dataRecive is posted once
 * the grid is built.
 */
using AssemblyCSharp;
using JsonData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvtarListScript : MonoBehaviour
{
    public const string GetAvtarList = "GetAvtarList";
    public GameObject CellPrefab;
    //Panel
    public GameObject Content;
    /// <summary>
    /// Fixed cells per row; the row count and content height are derived from it.
    /// </summary>
    private int columCount = 3;
    private int rowCount;
    private int itemCount;
    private int ContentHeight;

    List<GameObject> list = new List<GameObject>();
    private JsonUtils.AvtarPojo[] AvtarData;
    List<string> PurchageListlist = new List<string>();

    private void OnEnable()
    {
        this.AddObserver(Generatelist, GetAvtarList);
    }
    private void OnDisable()
    {
        this.RemoveObserver(Generatelist, GetAvtarList);
    }
    // Start is called before the first frame update
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {


    }

    public void Generatelist(object sender, object args)
    {
        if (list.Count > 0)
        {
            PurchageListlist.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject g = list[i];
                Destroy(g);
            }
            list.Clear();
        }

        JsonUtils.CommonUserData commonUserData = PlayerConfig.GetCommonUserData();
        JsonUtils.AvtarPojo[] plane;
        plane = commonUserData.AvatarImage;
        for (int i = 0; i < plane.Length; i++)
        {
            PurchageListlist.Add(plane[i].Image);
        }

        itemCount = plane.Length;

        // With fewer than three items there is one row, and the height is fixed at 810 instead of
        // using the formula.
        if (itemCount < columCount)
        {
            rowCount = 1;
            ContentHeight = 810;
        }
        else
        {
            // Integer division drops a partial row, which the next check adds back. For example, 7
            // items give 2 rows, then 3, so the height is 150*3*3+50 = 1400.
            rowCount = itemCount / columCount;
            ContentHeight = (150 * 3 * rowCount) + 50;
        }

        if (itemCount >= columCount && itemCount % columCount > 0)
        {
            rowCount++;
            ContentHeight = (150 * 3 * rowCount) + 50;
        }

        RectTransform rt = Content.GetComponent<RectTransform>();
        if (rt != null)
        {
            // Only the height changes; the panel keeps its current width.
            rt.sizeDelta = new Vector2(rt.rect.width, ContentHeight);
        }
        for (int i = 0; i < itemCount; i++)
        {

            GameObject Instance = Instantiate(CellPrefab);
            AddListenerToButton(Instance, plane[i]);
            // Passing false keeps the prefab's local layout instead of its world position.
            Instance.transform.SetParent(this.gameObject.transform, false);

            AvtarImageScript script = Instance.GetComponent<AvtarImageScript>();
            script.SetDetailOfOffer(plane[i]);
            list.Add(Instance);
        }
        this.PostNotification("dataRecive");

    }

    public void AddListenerToButton(GameObject obj, JsonUtils.AvtarPojo data)
    {
        // The lambda captures this cell's own avatar, so each button reports its own data.
        obj.GetComponent<Button>().onClick.AddListener(() => OnClickedButton(data));
    }

    void OnClickedButton(JsonUtils.AvtarPojo data)
    {
        this.PostNotification("UpdateImage", data);
    }

    public void OnItemClikResponse(int Possition)
    {
        Debug.Log("Click position= " + Possition.ToString());
    }


}
