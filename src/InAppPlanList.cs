/*
 * Grid list that registers Generatelist for the IAPPlanList notification while enabled and
 * unregisters it on disable. Buttons passed to AddListenerToButton are bound to their own index. A
 * click logs that index and opens a fixed external URL with Application.OpenURL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InAppPlanList : MonoBehaviour
{
    public const string IAPPlanList = "IAPPlanList";
    public GameObject CellPrefab;
    public GameObject Content;
    private int columCount = 3;
    private int rowCount;
    private int itemCount = 0;
    private int ContentHeight;

    private List<GameObject> list = new List<GameObject>();
    private List<string> PurchageListlist = new List<string>();

    void OnEnable()
    {
        this.AddObserver(Generatelist, IAPPlanList);
    }

    void OnDisable()
    {
        this.RemoveObserver(Generatelist, IAPPlanList);
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Generatelist(object sender, object args)
    {
    }

    //------------------Code For Responses-------------------
    public void AddListenerToButton(GameObject obj, int possition)
    {
        // Each call captures its own possition, so every button keeps the index it was given.
        obj.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickedButton(possition);
        });
    }

    private void OnClickedButton(int i)
    {
        Debug.Log("Clicked Button: " + i);

        // The opened URL is the same for every index; the index is only logged.
        Application.OpenURL("http://www.google.com");
    }

    public void OnItemClikResponse(int Possition)
    {
        Debug.Log("Click position= " + Possition);
    }
}
