/*
 * Result record for one classified hand: GetWinner fills WinType, the sum, key card numbers and
 * Position, which GetWinnerFinal compares.
 */
using UnityEngine;

public class CardWinner
{

	public int WinType;
    public int TotalIndex;
    public int Position;
    public int HighCardNumber;
    public int MidCardNumber;
    public int PlayerWonChips;
	

    public CardWinner(int WinType, int TotalIndex)
    {
        this.WinType = WinType;
        this.TotalIndex = TotalIndex;
    }

    public CardWinner()
    {
    }
}
