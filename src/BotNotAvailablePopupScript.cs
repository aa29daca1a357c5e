using UnityEngine;

/// <summary>
/// The "no bot available" popup. Its hosts show and hide its object; nothing calls into it.
/// </summary>
public class BotNotAvailablePopupScript : MonoBehaviour
{
}
