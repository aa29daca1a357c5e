/*
 * Holds two optional callbacks, one for showing cards and one for the joker, and invokes them on
 * request. A call made while its callback is unset does nothing.
 */
using UnityEngine;

public class ShowCardNoAnimation : MonoBehaviour
{



    public const string SHOW_CARD_NUMBERE =
        "ShowCardNumber";

    public delegate void ShowCardsDelegate();
    public delegate void ShowCardsJokerDelegate();
    public ShowCardsDelegate CardsDelegate;
    public ShowCardsJokerDelegate JokerDelegate;


    /// <summary>
    /// Replaces any earlier callback rather than adding to it.
    /// </summary>
    public void SetShowCardsDelegate(ShowCardsDelegate Delegate)
    {
        CardsDelegate = Delegate;
    }

    public void SetShowCardsJokerDelegate(ShowCardsJokerDelegate JokerDelegate)
    {
        this.JokerDelegate = JokerDelegate;
    }

    public void ShowCards()
    {
        if (CardsDelegate != null)
            CardsDelegate();
    }

    public void ShowCardsJoker()
    {
        if (JokerDelegate != null)
            JokerDelegate();
    }

    public void AnimEnd()
    {

    }

}
