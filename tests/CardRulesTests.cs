/*
 * Checks the ranking of three-card hands through CardGenerator. GetWinnerFinal picks the winner
 * among seated hands, and GetWinner gives the win type of a single hand. Shuffle and ShuffleJoker
 * deal hands. JokarChange picks the card that completes a two-card hand.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using Xunit;

/// <summary>The card rules that show, side show and hammer rest on, through CardGenerator as written.</summary>
public class CardRulesTests
{
    /// <summary>
    /// Each pair is (type, number). In these tests numbers run from 2 to 14, and 14 is the ace,
    /// since A-2-3 and Q-K-A are both written with 14.
    /// </summary>
    static Card[] Hand(params (int type, int number)[] cards) { return cards.Select(c => new Card(c.type, c.number)).ToArray(); }

    static int Winner(params Card[][] hands)
    {
        // Each hand is given Position equal to its index, so the result is 0 when the first hand
        // given wins.
        return CardGenerator.GetWinnerFinal(hands.Select((h, i) => new CardContainer { Position = i, Cards = h }).ToArray()).Position;
    }

    /// <summary>
    /// Hands of each kind, listed strongest first: three fours, a same-type Q-K-A, a mixed-type
    /// Q-K-A, three cards of type 3 not in sequence, a pair of aces, and a high card.
    /// </summary>
    static readonly Card[] Trail = Hand((0, 4), (1, 4), (2, 4));
    static readonly Card[] PureRun = Hand((2, 12), (2, 13), (2, 14));
    static readonly Card[] Run = Hand((0, 12), (1, 13), (2, 14));
    static readonly Card[] Colour = Hand((3, 2), (3, 9), (3, 14));
    static readonly Card[] Pair = Hand((0, 14), (1, 14), (2, 13));
    static readonly Card[] HighCard = Hand((0, 2), (1, 9), (2, 14));

    [Fact]
    public void EachHandTypeBeatsEveryWeakerOne()
    {
        var ranked = new[] { Trail, PureRun, Run, Colour, Pair, HighCard };
        // Every stronger hand is checked against every weaker one in both seat orders. Otherwise
        // the first-seat tie rule could make a wrong ranking pass.
        for (int strong = 0; strong < ranked.Length; strong++)
            for (int weak = strong + 1; weak < ranked.Length; weak++)
            {
                Assert.Equal(0, Winner(ranked[strong], ranked[weak]));
                Assert.Equal(1, Winner(ranked[weak], ranked[strong]));
            }
    }

    [Fact]
    public void AceTwoThreeIsARunAndQueenKingAceTheHighest()
    {
        // A mixed-type A-2-3 scores win type 3, like any run, and the same hand in one type scores
        // 2.
        Assert.Equal(3, CardGenerator.GetWinner(Hand((0, 14), (1, 2), (2, 3)), 0).WinType);
        Assert.Equal(2, CardGenerator.GetWinner(Hand((1, 3), (1, 14), (1, 2)), 0).WinType);
        // 2-3-4 loses to Q-K-A, so the ace counts low only inside A-2-3.
        Assert.Equal(1, Winner(Hand((0, 2), (1, 3), (2, 4)), Run));
    }

    [Fact]
    public void TiesGoToTheHighCardThenTheMiddleCardThenTheTotalThenTheFirstSeat()
    {
        // Runs: the higher top card wins.
        Assert.Equal(1, Winner(Hand((0, 5), (1, 6), (2, 7)), Hand((0, 6), (1, 7), (2, 8))));
        // Pairs: the higher pair wins over a better odd card, then the odd card decides.
        Assert.Equal(0, Winner(Hand((0, 9), (1, 9), (2, 2)), Hand((0, 8), (1, 8), (2, 14))));
        // Both hands hold a pair of nines, so the odd card decides: 5 beats 2.
        Assert.Equal(1, Winner(Hand((0, 9), (1, 9), (2, 2)), Hand((2, 9), (3, 9), (1, 5))));
        // High cards and colours: the middle card breaks a tie on the top card, then the last card.
        Assert.Equal(1, Winner(Hand((0, 14), (1, 9), (2, 2)), Hand((1, 14), (2, 10), (3, 2))));
        // A-9-2 against A-9-4: the top and middle cards tie, so the last card wins it for the
        // second hand.
        Assert.Equal(1, Winner(Hand((0, 14), (1, 9), (2, 2)), Hand((1, 14), (2, 9), (3, 4))));
        // Two colours, K-8-2 and K-9-2: the middle card decides.
        Assert.Equal(1, Winner(Hand((0, 13), (0, 8), (0, 2)), Hand((1, 13), (1, 9), (1, 2))));
        // Equal on everything: the first hand given wins.
        Assert.Equal(0, Winner(Hand((0, 14), (1, 9), (2, 2)), Hand((1, 14), (2, 9), (3, 2))));
    }

    [Fact]
    public void ShuffleDealsDistinctCardsOfTheDeck()
    {
        // Seven hands of three cards make 21 cards. Counting the distinct (type, number) pairs
        // catches any card dealt twice.
        Card[][] hands = CardGenerator.Shuffle(7);
        var dealt = hands.SelectMany(h => h).ToList();
        Assert.Equal(21, dealt.Count);
        Assert.Equal(21, dealt.Select(c => (c.cardType, c.cardNumber)).Distinct().Count());
        Assert.All(dealt, c => Assert.Contains(c, CardGenerator.Deck));
    }

    [Fact]
    public void JokarChangeCompletesTheHand()
    {
        // With a pair of sevens, the returned card is a seven of type 3, and the completed hand
        // scores win type 1.
        Card pairJoker = CardGenerator.JokarChange(Hand((0, 7), (1, 7)));
        Assert.Equal(7, pairJoker.cardNumber);
        Assert.Equal(3, pairJoker.cardType);
        Assert.Equal(1, CardGenerator.GetWinner(Hand((0, 7), (1, 7), (pairJoker.cardType, pairJoker.cardNumber)), 0).WinType);

        // Two cards of type 2 in sequence, 7 and 8, are completed by the next card of the same
        // type, the 9.
        Card runJoker = CardGenerator.JokarChange(Hand((2, 7), (2, 8)));
        Assert.Equal((2, 9), (runJoker.cardType, runJoker.cardNumber));

        Card[][] joker = CardGenerator.ShuffleJoker(4);
        Assert.All(joker, h => Assert.Equal(3, h.Length));
    }
}
