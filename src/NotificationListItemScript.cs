/*
 * Shows one inbox message as a numbered line; a zero-based Possition of 0 shows as "1. ".
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationListItemScript : MonoBehaviour
{
    public Text Message;

    // Use this for initialization
    void Start()
    {

    }

    public void SetDetailOfOffer(JsonData.JsonUtils.InboxData entry, int Possition)
    {
        Message.text = (Possition + 1) + ". " + entry.Msg;
    }
}
