/*
 * Fills one avatar cell: it turns the highlight on only when the cell's image URL equals the
 * player's current profile picture URL, then starts loading that image into the cell.
 */
using AssemblyCSharp;
using JsonData;
using UnityEngine;
using UnityEngine.UI;

public class AvtarImageScript : MonoBehaviour
{
    //Component
    public Image AvtarImage;
    public GameObject HightLight;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetDetailOfOffer(JsonUtils.AvtarPojo plane)
    {
        PlayerDataModel playerData = PlayerConfig.GetPlayerData();
        if (playerData.ProfilePicUrl.Equals(plane.Image))
        {
            HightLight.SetActive(true);
        }
        else
        {
            HightLight.gameObject.SetActive(false);
        }
        // The coroutine belongs to this cell, so it stops if the cell is destroyed.
        StartCoroutine(CommonUtils.SetImageFromURL(this, plane.Image, AvtarImage));
    }
}
