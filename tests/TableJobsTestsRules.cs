/*
 * Tests the table rules at a seated pairs table: the range a stake may take, a pot limit that ends
 * the hand, when a side show or hammer is offered, and how global seats map to local ones. The
 * game tests seat the player, drive play to the state they need, set player or game fields, then
 * read the result from UI text or player state.
 */
using System.Linq;
using AssemblyCSharp;
using Xunit;
using static TableJobsTests;

/// <summary>The table's rules that the jobs rest on: the stake's range, the pot limit, who may side show or hammer, and the seats.</summary>
public class TableRulesTests
{
    /// <summary>
    /// xUnit makes a new instance for each fact, so the game boots afresh before every test.
    /// </summary>
    public TableRulesTests() { Play.Boot(); }

    [Fact]
    public void TheStakeFollowsTheLastBetHalvedForBlindDoubledForSeenAndCappedByMaxChaalAndTheScore()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        var turn = (MyTurn)Now;
        TeenPattiGame game = Table.Game;
        (decimal, decimal) Range(int mine, string last, string status, decimal score)
        {
            // Each call overwrites the last bet, its status and the score before reading the min
            // and max.
            game.PlayerTurnData.ChalValue = last;
            game.PlayerTurnData.LastChalStatus = status;
            Me.SetScore(score);
            turn.SetChaalAmount(mine, 0, out decimal min, out decimal max);
            return (min, max);
        }
        const int Blind = PlayerDataModel.CHAAL_TYPE_BLIND, Seen = PlayerDataModel.CHAAL_TYPE_SEEN;
        game.PreviousChaalType = -1;
        // With no last bet, a blind stake ranges 100 to 200 and a seen stake is double that.
        Assert.Equal((100m, 200m), Range(Blind, "", "", 5000));
        Assert.Equal((200m, 400m), Range(Seen, "", "", 5000));
        Assert.Equal("200", Play.Text("ChaalAmountText"));
        Assert.Equal((200m, 400m), Range(Blind, "200", "blind", 5000));
        Assert.Equal((400m, 800m), Range(Seen, "200", "blind", 5000));
        // After a seen bet of 200, a blind stake is halved to 100; a side_show status acts like
        // seen.
        Assert.Equal((100m, 200m), Range(Blind, "200", "seen", 5000));
        Assert.Equal((200m, 400m), Range(Seen, "200", "side_show", 5000));
        Me.PreviousChaal = 150;
        // The player's own previous stake of 150 raises the blind minimum above the halved 100.
        Assert.Equal((150m, 300m), Range(Blind, "200", "seen", 5000));
        Assert.Equal((8000m, 12800m), Range(Seen, "8000", "seen", 50000));
        // A last bet of 20000 pulls both ends down to the 12800 cap.
        Assert.Equal((12800m, 12800m), Range(Seen, "20000", "seen", 50000));
        // A score of 700 holds the max at the 400 minimum.
        Assert.Equal((400m, 400m), Range(Seen, "400", "seen", 700));
        game.MaxChaal = -1;
        // With MaxChaal at -1 there is no cap, and the max reaches the 50000 score.
        Assert.Equal((20000m, 50000m), Range(Seen, "20000", "seen", 50000));
    }

    [Fact]
    public void ThePotLimitEndsTheHandWithEveryHandShownAndTheBestTakesThePot()
    {
        // The login scene fetches the table rules again when it reconnects.
        Game.Server.Store.TableRules[0].MaxPot = "800";
        // Dropping the peer forces a reconnect, and waiting lets it log back in.
        Game.Server.Drop(PhotonNetwork.networkingPeer);
        Play.Do("wait 11");
        Sit(Pairs);
        UntilState<SetDealerCardsState>();
        Assert.Equal("800", Play.Text("MaxPotText"));
        Chaaling(() => Now is CardCompareState);
        decimal pot = decimal.Parse((string)Game.Server.Rooms.Single().Properties["PotValue"]);
        Assert.True(pot >= 800);
        // The pot can pass the limit, here reaching 900, because the last stake is not trimmed to
        // fit.
        Assert.Equal("900", Play.Text("TableChips"));
        Assert.Equal(0, Table.Game.WinnerPosition);
        Assert.All(Table.PlayerContainer.GetActivePlayers(), p => Assert.Equal("See State", p.CardAnimator.state));
    }

    [Fact]
    public void ASideShowOrHammerNeedsThreeInTheHandThePlayerAndTheOneBeforeSeenAndAHammerFifteenHammers()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        var turn = (MyTurn)Now;
        PlayerController before = Table.PlayerContainer.Get(Table.PlayerContainer.FindPreviousPlayer(0));
        bool Offered(int mine, int beforeType)
        {
            Me.ChaalType = mine;
            before.ChaalType = beforeType;
            turn.SeeCard();
            // Both the hammer button and a Side Show label must appear for the offer to count.
            return Play.Object("HammerViewButton") != null && Play.Text("ShowButtonText") == "Side Show";
        }
        Assert.False(Offered(0, 1));
        Assert.False(Offered(1, 0));
        Assert.True(Offered(1, 1));
        Assert.Equal("30", Play.Text("HammerCountText"));

        // Fewer than 15 hammers leaves the click without effect, while 15 are all spent.
        Me.SetHammers(14);
        Play.Do("click HammerViewButton");
        Assert.Equal(14, Me.Hammers);
        Me.SetHammers(15);
        Play.Do("click HammerViewButton");
        Assert.Equal(0, Me.Hammers);

        // Packing everyone but these two leaves two in the hand, so only a plain Show is offered.
        foreach (PlayerController other in Table.PlayerContainer.GetActivePlayers().Where(p => p != Me && p != before)) Table.PlayerContainer.PackPlayer(other.GlobalPosition);
        Assert.False(Offered(1, 1));
        Assert.Equal("Show", Play.Text("ShowButtonText"));
    }

    [Fact]
    public void SeatsMapRoundTheTableFromThePlayersOwnAndTheSeatBeforeSkipsThoseOutOfTheHand()
    {
        var seats = Enumerable.Range(0, 7).Select(_ => new PlayerController()).ToList();
        var table = new PlayerContainer(seats);
        // An offset of 2 puts global seat 2 at local 0, and seats then run downward, wrapping
        // round.
        table.SetOffset(2);
        Assert.Equal(new[] { 2, 1, 0, 6, 5, 4, 3 }, Enumerable.Range(0, 7).Select(table.GetLocalPosition));
        Assert.Same(seats[0], table.Get(2));
        Assert.Same(seats[6], table.Get(3));
        foreach (int position in new[] { 0, 2, 3, 5 }) table.Enable(position, position + 10);
        Assert.Equal(0, table.FindPreviousPlayer(2));
        // The search wraps past seat 0 to the highest enabled seat.
        Assert.Equal(5, table.FindPreviousPlayer(0));
        table.PackPlayer(0);
        Assert.Equal(5, table.FindPreviousPlayer(2));
        Assert.Equal(new[] { seats[0], seats[6], seats[4] }, table.GetActivePlayers());
        // A packed player still counts among all players, though not among active ones.
        Assert.Equal(4, table.GetAllPlayers().Count);
        Assert.Equal(3, table.GetPosUsingID(13));
    }
}
