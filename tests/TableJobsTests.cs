/*
 * Each test boots afresh, signs in as a guest and sits at a table through the lobby's buttons.
 * When a test passes hands, Sit registers a plugin factory, so every new room deals those hands in
 * seat order. Game time then advances in half-second steps until the table controller's current
 * state is of a given class. Headless clients join the same server room as extra humans; they send
 * RPCs to the table's PhotonView and record the RPCs and events they receive, which the tests
 * inspect. The internal helpers and hand tables can be reused by other test classes.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using GameServer;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The table scene's jobs (J24 to J40, and the table's withdraw), run from the start with the room plugin and its bots.</summary>
public class TableJobsTests
{
    /// <summary>
    /// Every test instance starts from a new boot; the first test also reboots on each loop pass.
    /// </summary>
    public TableJobsTests() { Play.Boot(); }

    // The hands the plugin deals in seat order: the player (seat 0) holds three aces; the others pairs, or high cards.
    static readonly Card[] Aces = { new Card(0, 14), new Card(1, 14), new Card(2, 14) };
    /// <summary>
    /// The rows follow seat order. For example, Hand(13, 13, 5) pairs two cards whose second
    /// argument is 13 and adds a 5, which loses to the player's three 14s.
    /// </summary>
    internal static readonly Card[][] Pairs = { Aces, Hand(13, 13, 5), Hand(12, 12, 4), Hand(11, 11, 3), Hand(10, 10, 2) };
    static readonly Card[][] HighCards = { Aces, Hand(2, 5, 9), Hand(3, 6, 10), Hand(4, 7, 11), Hand(2, 8, 12) };

    /// <summary>
    /// The first constructor arguments are fixed at 0, 1 and 3, so hands differ only in the second
    /// argument; the sprite names asserted later read first_second, such as cards/0_14.
    /// </summary>
    static Card[] Hand(int a, int b, int c) { return new[] { new Card(0, a), new Card(1, b), new Card(3, c) }; }

    /// <summary>
    /// This is looked up on every access and is null until a TeenPattiController exists, which is
    /// why Now uses the null-conditional.
    /// </summary>
    internal static TeenPattiController Table { get { return Play.Script<TeenPattiController>(); } }
    internal static PlayerController Me { get { return Table.PlayerController0; } }
    static PlayerController Seat(int position) { return Table.PlayerContainer.Get(position); }

    /// <summary>Signs in as a guest and takes a seat with the lobby's commands (a normal table when none); with hands, the plugin deals them.</summary>
    internal static void Sit(Card[][] hands = null, params string[] commands)
    {
        // Replacing the factory under LatestTeenPatti makes rooms created after this call deal the
        // given hands; without hands the registered factory is left as it is.
        if (hands != null) Game.Server.Plugins["LatestTeenPatti"] = () => new TeenPattiPlugin { Hands = hands };
        Play.Do("click GuestLoginButton", "wait 5");
        // With no commands the player clicks the normal table button. Passing only a wait, as the
        // low-chips test does, sits nowhere until the test clicks a table itself.
        Play.Do(commands.DefaultIfEmpty("click TeenPattiButton").ToArray());
    }

    /// <summary>
    /// The slider value takes effect through the SliderButtonUp call, so the created table's boot
    /// is 500, as BootAmountText later shows.
    /// </summary>
    static readonly string[] PrivateTable = { "click PrivateTableButton", "slide SelectionSlider 500", "call PrivateTablePopupScript.SliderButtonUp", "click CreateButton", "wait 3" };

    /// <summary>Lets game time pass, half a second at a time, until the condition holds (at most the given seconds).</summary>
    internal static void Until(Func<bool> condition, float seconds = 90)
    {
        // The condition runs before every step and once more in the assert, so side effects in it
        // repeat. With the default 90 seconds there are at most 180 half-second waits, after which
        // a false condition fails the test.
        for (float t = 0; t < seconds && !condition(); t += 0.5f) Play.Do("wait 0.5");
        Assert.True(condition());
    }

    /// <summary>
    /// The check uses is, so a state of a class derived from T also ends the wait.
    /// </summary>
    internal static void UntilState<T>() where T : State { Until(() => Now is T); }

    /// <summary>The table's state, or null before the table scene is up.</summary>
    internal static State Now { get { return Table?.CurrentState; } }

    /// <summary>Lets game time pass until the condition holds, the player chaaling on each turn where it does not.</summary>
    internal static void Chaaling(Func<bool> until)
    {
        // The until check comes first, so the player never chaals on the turn the caller is
        // waiting for; on other turns of the player, one chaal is clicked per half-second step.
        Until(() =>
        {
            if (until()) return true;
            if (Now is MyTurn) Play.Do("click ChaalButton");
            return false;
        });
    }

    /// <summary>A second human at the table: a headless client with its profile, joining the room the player is in.</summary>
    internal static HeadlessClient Other(string name)
    {
        // The helper waits for the player's room to exist, so Rooms[0] is valid and is the room
        // being joined.
        Until(() => Game.Server.Rooms.Count > 0);
        var other = new HeadlessClient(Game.Server);
        // The profile gives the headless client a name and 3000 score, so its seat shows that name
        // at the table.
        other.SetProfile(JsonUtility.ToJson(new PlayerDataModel { UserID = "77", UserName = name, Score = "3000", Hammer = "0", Difference = "0" }));
        other.JoinRoom(Game.Server.Rooms[0].Name);
        // Half a second lets the join reach the table before the caller acts.
        Play.Do("wait 0.5");
        return other;
    }

    /// <summary>
    /// Headless clients address their RPCs to this view ID, the PhotonView on the table controller.
    /// </summary>
    static int ViewId { get { return Table.GetComponent<PhotonView>().viewID; } }

    [Fact]
    public void TakingASeatSearchesThenSeatsThePlayerAndTheBotsWithTheirChipsHiddenOrShown()
    {
        // Bots' chips are hidden at the classic tables and shown at the variations.
        foreach (var (buttons, type, botChips) in new[] { ("TeenPattiButton", "Normal", false), ("PlayVariationButton PlayMuflis", "Muflis", true) })
        {
            // The loop pass needs its own fresh start, because the constructor booted only once.
            Play.Boot();
            // The button names are split and each gets a click, so the Muflis case clicks the
            // variation button and then the Muflis button.
            Sit(null, buttons.Split(' ').Select(b => "click " + b).ToArray());
            Play.Do("wait 1");
            Assert.Equal("Searching new players...", Play.Text("NextGameMessage"));
            UntilState<SetDealerCardsState>();
            Assert.Equal(type, Play.Text("GameType"));
            var seats = Table.PlayerContainer.GetActivePlayers();
            Assert.Equal(new[] { "Guest", "Bot", "Bot", "Bot" }, seats.Select(p => p.PlayerName.text));
            Assert.Equal("5K", Me.PlayerScore.text);
            // The bot chips label is visible only when botChips is true, so the Normal table hides
            // it and Muflis shows it.
            Assert.All(seats.Where(p => p.IsBot), p => Assert.Equal(botChips, p.PlayerScore.gameObject.activeInHierarchy));
        }
    }

    [Fact]
    public void APrivateTableDealsWithoutBotsOnceASecondPlayerSits()
    {
        Sit(null, PrivateTable);
        // Ten seconds go by with still only the player waiting, because a private table does not
        // fill its seats with bots.
        Play.Do("wait 10");
        Assert.Equal("Searching new players...", Play.Text("NextGameMessage"));
        Other("Asha");
        UntilState<SetDealerCardsState>();
        Assert.Equal(new[] { "Guest", "Asha" }, Table.PlayerContainer.GetActivePlayers().Select(p => p.PlayerName.text));
        Assert.Equal("500", Play.Text("BootAmountText"));
    }

    [Fact]
    public void TheDealTakesTheBootIntoThePotShowsTheLimitsAndGivesEachSeatThreeCards()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        // These are the short forms of the values the info popup test reads in long form, such as
        // 12.8K for 12,800.
        Assert.Equal(new[] { "100", "4", "12.8K", "1.02L" }, new[] { "BootAmountText", "MaxBlindText", "MaxChaalText", "MaxPotText" }.Select(Play.Text));
        Assert.True(Table.TableController.GameLimitView.activeSelf);
        Play.Do("wait 8");
        // Four seats each pay the 100 boot, so the pot is 400. The player drops from 5000 to 4900
        // and each bot drops to 1900.
        Assert.Equal("400", Play.Text("TableChips"));
        var seats = Table.PlayerContainer.GetActivePlayers();
        Assert.All(seats, p => Assert.Equal(p.IsBot ? 1900 : 4900, p.GetScore()));
        Assert.All(seats, p => Assert.True(p.Cards.Length == 3 && p.Card1.gameObject.activeSelf && p.Card2.gameObject.activeSelf && p.Card3.gameObject.activeSelf));
    }

    [Fact]
    public void SeeingShowsThePlayersCardsAndTellsTheOthersAndABotsSeeingShowsOnItsSeat()
    {
        Sit(Pairs);
        HeadlessClient other = Other("Asha");
        UntilState<SetDealerCardsState>();
        Play.Do("wait 8", "click SeeCardButton", "wait 1");
        Assert.Equal(new[] { "cards/0_14", "cards/1_14", "cards/2_14" }, new[] { Me.Card1, Me.Card2, Me.Card3 }.Select(c => c.sprite.name));
        Assert.False(Me.SeeCardButton.gameObject.activeSelf);
        Assert.Contains(other.Rpcs, r => r.Method == "PlayerCardSee" && (int)r.Parameters[0] == 0);
        Assert.Contains(other.Events, e => e.Code == 22);
        Until(() => Table.PlayerContainer.GetActivePlayers().Any(p => p.IsBot && p.CardSeenObject.activeSelf && p.ChaalType == 1));
    }

    [Fact]
    public void OnTheTurnTheAmountDoublesAndHalvesWithinTheLimitsChaalPaysItAndAutoChaalPlaysTheNextTurn()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        // The stake and the score are read before any button, so the changes below are measured
        // against them.
        decimal stake = Table.TableController.GetCurrentChaal(), score = Me.GetScore();
        Assert.Equal("100", Play.Text("ChaalAmountText"));
        Play.Do("click PlusAmountButton", "click PlusAmountButton");
        // Two plus presses are expected to reach only twice the stake; two minus presses must
        // bring it back to the stake.
        Assert.Equal(2 * stake, Table.TableController.GetCurrentChaal());
        Play.Do("click MinusAmountButton", "click MinusAmountButton");
        Assert.Equal(stake, Table.TableController.GetCurrentChaal());
        decimal pot = Table.Game.GetChipsOnTable();
        Play.Do("click ChaalButton", "wait 2");
        // The chaal takes exactly the stake from the score and adds it to the chips on the table.
        Assert.Equal(score - stake, Me.GetScore());
        Assert.Equal(pot + stake, Table.Game.GetChipsOnTable());
        Assert.Equal("1K", Play.Text("TableChips"));

        // A chaal click while it is not the player's turn switches on auto chaal, which then pays
        // the next turn by itself.
        Play.Do("click ChaalButton");
        Assert.True(Table.TableController.IsAutoChaal());
        score = Me.GetScore();
        UntilState<MyTurn>();
        Play.Do("wait 2");
        // The next turn's automatic payment equals the player's previous chaal, and it must be
        // more than zero.
        Assert.Equal(score - Me.PreviousChaal, Me.GetScore());
        Assert.True(Me.PreviousChaal > 0);
    }

    [Fact]
    public void PackingByTheButtonByAutoPackOrByTimeOutPacksThePlayerAndTheHandGoesOn()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        Play.Do("click PackButton", "wait 2");
        AssertPacked();
        // After the player packs, the hand goes on with a turn state among the other seats.
        Assert.IsAssignableFrom<TurnBaseState>(Now);

        UntilState<SetDealerCardsState>();
        Until(() => Now is TurnBaseState);
        // This pack click comes before the player's turn, so it sets auto pack, which packs the
        // player when the turn comes.
        Play.Do("click PackButton");
        Assert.True(Table.TableController.IsAutoPack());
        UntilState<MyTurn>();
        Play.Do("wait 1");
        AssertPacked();

        UntilState<SetDealerCardsState>();
        UntilState<MyTurn>();
        // After 28 seconds without acting the player is not yet packed; two more seconds pack the
        // player on time out.
        Play.Do("wait 28");
        Assert.False(Me.CardPackObject.activeSelf);
        Play.Do("wait 2");
        AssertPacked();
    }

    static void AssertPacked()
    {
        Assert.True(Me.CardPackObject.activeSelf);
        Assert.Equal(PlayerType.PACK, Me.PlayerType);
        Assert.DoesNotContain(Me, Table.PlayerContainer.GetActivePlayers());
        Assert.True(Table.TableController.GameLimitView.activeSelf);
        // Once the player is packed, the pack button is no longer shown.
        Assert.Null(Play.Object("PackButton"));
    }

    [Fact]
    public void WithTwoPlayersLeftTheShowComparesTheHandsAndTheBetterTakesThePot()
    {
        // A private table with two hands means only the player and the other client are seated.
        Sit(new[] { Aces, HighCards[1] }, PrivateTable);
        HeadlessClient other = Other("Asha");
        Until(() => Now is TurnBaseState);
        other.Rpc(ViewId, "PlayChaal", "500", 0);
        UntilState<MyTurn>();
        // With only two players left, the show button reads Show rather than Side Show.
        Assert.Equal("Show", Play.Text("ShowButtonText"));
        Play.Do("click ShowButton");
        UntilState<CardCompareState>();
        Assert.Equal(0, Table.Game.WinnerPosition);
        Assert.Equal("2K", Play.Text("TableChips"));
        Assert.All(Table.PlayerContainer.GetActivePlayers(), p => Assert.Equal("See State", p.CardAnimator.state));
        UntilState<NextGameWaitState>();
        // The player starts with 5000 and pays the 500 boot and the 500 show. Winning the 2K pot
        // leaves 5000 − 1000 + 2000 = 6000 in the store.
        Assert.Equal(6000, Game.Server.Store.Users[0].Points);
    }

    [Fact]
    public void TheWinnersSeatTakesThePotWithTheWinnerViewThenTheNextHandDealsAfterACountdown()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        Play.Do("click PackButton");
        decimal[] scores = null;
        // The comparison with null is always false and only records a score snapshot. The loop
        // therefore ends only in WinnerState, and scores keep the last values seen before it.
        Until(() => Now is WinnerState || (scores = Table.AvailablePlayers.Select(p => p.GetScore()).ToArray()) == null);
        PlayerController winner = Seat(Table.Game.WinnerPosition);
        Assert.True(winner.WinnerWheal.gameObject.activeSelf && winner.TextW.activeSelf);
        Play.Do("wait 1");
        // One second after the win, the winner's score equals its snapshot plus the chips that
        // were on the table.
        Assert.Equal(scores[Table.AvailablePlayers.IndexOf(winner)] + Table.Game.GetChipsOnTable(), winner.GetScore());
        UntilState<NextGameWaitState>();
        Assert.Equal("Next game start shortly, Please wait...5", Play.Text("NextGameMessage"));
        Play.Do("wait 4");
        // The countdown shows 5 and, four seconds later, shows 1.
        Assert.Equal("Next game start shortly, Please wait...1", Play.Text("NextGameMessage"));
        UntilState<SetDealerCardsState>();
        Assert.Equal(4, Table.PlayerContainer.GetActivePlayers().Count);
    }

    [Fact]
    public void ASideShowAskedOfTheBotBeforeComparesTheHandsAndTheLoserPacks()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        Play.Do("click SeeCardButton", "wait 1");
        // The player sees the cards first and chaals each turn until the show button offers a side
        // show on the player's turn.
        Chaaling(() => Now is MyTurn && Play.Text("ShowButtonText") == "Side Show" && Play.Object("ShowButton") != null);
        // The side show goes to the seat before the player; that seat holds a pair, which loses to
        // the aces and packs.
        int asked = Table.PlayerContainer.FindPreviousPlayer(0);
        Play.Do("click ShowButton");
        UntilState<SideShowState>();
        Assert.True(Table.TableController.SideShowFromView.activeSelf);
        Until(() => Seat(asked).CardPackObject.activeSelf);
        Assert.Contains(Me, Table.PlayerContainer.GetActivePlayers());
        Assert.DoesNotContain(Seat(asked), Table.PlayerContainer.GetActivePlayers());
    }

    [Fact]
    public void TheSideShowOfferedGoesWhenTheSeatBeforeLeavesAndTheNewOneBeforeIsBlind()
    {
        Sit(null, PrivateTable);
        // Three headless clients fill the private table, so every seat other than the player's is
        // played by hand in the test.
        HeadlessClient[] others = { Other("Asha"), Other("Ravi"), Other("Kiran") };
        Until(() => Now is TurnBaseState);
        foreach (HeadlessClient other in others)
        {
            int turn = Table.Game.GetPlayerTurnPosition();
            // Each client chaals 500, and the loop waits for the turn to move before the next one
            // acts.
            other.Rpc(ViewId, "PlayChaal", "500", 0);
            Until(() => Table.Game.GetPlayerTurnPosition() != turn);
        }
        UntilState<MyTurn>();
        Play.Do("click SeeCardButton", "wait 1");
        // The fourth seat, seat 3, is the one before the player; its seeing the cards is what
        // turns the button into Side Show.
        others[2].Rpc(ViewId, "PlayerCardSee", 3);
        Play.Do("wait 0.5");
        Assert.Equal("Side Show", Play.Text("ShowButtonText"));
        // When that seat leaves, the seat now before the player is still blind, so the side show
        // offer goes and the show button is hidden.
        others[2].LeaveRoom();
        Play.Do("wait 0.5");
        Assert.Equal(3, Table.PlayerContainer.GetActivePlayers().Count);
        Assert.Null(Play.Object("ShowButton"));
    }

    [Fact]
    public void ASideShowAskedOfThePlayerIsRejectedTimedOutOrAcceptedAndTheLoserPacks()
    {
        // Seat 1 holds high cards and seats 2 and 3 hold pairs, so seat 1 loses a side show to the
        // player's aces.
        Sit(new[] { Aces, HighCards[1], Pairs[1], Pairs[2] });
        Until(() => PhotonNetwork.room != null);
        // This command adds another device to the room; its later rpc lines speak for that device.
        Play.Do("other Asha");
        // Each pass answers one side show: reject, let the 12-second wait time out, then accept.
        // Only the accepted one compares the hands and packs seat 1.
        foreach (string answer in new[] { "click SideShowReject", "wait 12", "click SideAccept" })
        {
            Chaaling(() => Now is TurnBaseState && Table.Game.GetPlayerTurnPosition() == 1);
            // The other device sends the side show request on seat 1's turn, which the test routes
            // to the player.
            Play.Do("other rpc SideShowPlayerRpc 200 1 1 0");
            UntilState<SideShowState>();
            Assert.NotNull(Play.Object("SideAccept"));
            Play.Do(answer, "wait 3");
            Assert.Null(Play.Object("SideAccept"));
            Assert.Equal(answer == "click SideAccept", Seat(1).CardPackObject.activeSelf);
        }
        Assert.Contains(Me, Table.PlayerContainer.GetActivePlayers());
    }

    [Fact]
    public void AnotherPlayersSideShowIsStillPutToTheSeatBeforeOnceThePlayerHasPacked()
    {
        Sit(new[] { Aces, HighCards[1], Pairs[1], Pairs[2] });
        HeadlessClient other = Other("Asha");
        Until(() => Now is TurnBaseState && Table.Game.GetPlayerTurnPosition() == 1);
        other.Rpc(ViewId, "PlayChaal", "100", 0);
        UntilState<MyTurn>();
        Play.Do("click PackButton");
        Until(() => Now is TurnBaseState && Table.Game.GetPlayerTurnPosition() == 1);
        // Even after the player packed, seat 1's side show goes to whichever seat
        // FindPreviousPlayer now returns for it.
        other.Rpc(ViewId, "SideShowPlayerRpc", "200", 1, 1, Table.PlayerContainer.FindPreviousPlayer(1));
        Until(() => Seat(1).CardPackObject.activeSelf);
        // The other client receives event 57 and never event 58.
        Assert.Contains(other.Events, e => e.Code == 57);
        Assert.DoesNotContain(other.Events, e => e.Code == 58);
    }

    [Fact]
    public void AHammerWithEnoughHammersComparesTheHandsPacksTheLoserAndCostsFifteenHammers()
    {
        Sit(Pairs);
        UntilState<MyTurn>();
        Play.Do("click SeeCardButton", "wait 1");
        Chaaling(() => Now is MyTurn && Play.Object("HammerViewButton") != null);
        // The player holds 30 hammers, and using one costs 15.
        Assert.Equal("30", Play.Text("HammerCountText"));
        int hit = Table.PlayerContainer.FindPreviousPlayer(0);
        Play.Do("click HammerViewButton");
        Assert.Equal(15, Me.Hammers);
        UntilState<HammerState>();
        Until(() => Seat(hit).CardPackObject.activeSelf);
        Assert.Contains(Me, Table.PlayerContainer.GetActivePlayers());
        UntilState<NextGameWaitState>();
        // The remaining 15 hammers are saved both in the server store and in the local player
        // data.
        Assert.Equal(15, Game.Server.Store.Users[0].Hammer);
        Assert.Equal("15", PlayerConfig.GetPlayerData().Hammer);
    }

    [Fact]
    public void BotsPlayTheirTurnsAndOtherPlayersTurnsShowTheirTimerAndTheirChaal()
    {
        Sit(Pairs);
        Until(() => Now is TurnBaseState);
        // The first turn here belongs to a bot, whose timer wave shows during the turn.
        PlayerController bot = Seat(Table.Game.GetPlayerTurnPosition());
        Assert.True(bot.IsBot && bot.WaveView.gameObject.activeSelf);
        Until(() => bot.ChaalAmountView.gameObject.activeSelf);
        Assert.Equal("100", bot.ChaalAmountView.AmountText.text);
        // The bot's chaal shows as a 100 Blind, and the wave hides once it is shown.
        Assert.Equal("Blind", bot.ChaalAmountView.TypeText.text);
        Assert.False(bot.WaveView.gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayerJoiningATableMidHandWatchesItThenPlaysTheNextHand()
    {
        Sit();
        Other("Asha");
        UntilState<TurnBaseState>();
        // The player exits to the lobby mid-hand and takes a table again, joining the room where
        // the other client still plays.
        Play.Do("call PopupHandler.ShowMenuPopup false", "click ExitLobbyButton", "wait 5", "click TeenPattiButton");
        UntilState<GuestPlayerJoinState>();
        Assert.True(Table.TableController.NextGameWaitMessageGuest.activeSelf);
        // The joining player is not among the three active players while watching the current
        // hand.
        Assert.Equal(3, Table.PlayerContainer.GetActivePlayers().Count);
        Assert.Equal("Asha", Table.PlayerContainer.GetAllPlayers().Single(p => !p.IsBot && p != Me).PlayerName.text);
        UntilState<SetDealerCardsState>();
        Assert.Contains(Me, Table.PlayerContainer.GetActivePlayers());
    }

    [Fact]
    public void APauseAloneLeavesForTheLobbyAndWithAnotherPlayerTheSeatGoesAwayAndComesBack()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        // Pausing while alone at the table sends the player back to the lobby on resume.
        Play.Do("pause", "wait 1", "resume", "wait 1");
        Assert.Equal("choose_scene", Engine.ActiveScene);

        Play.Do("wait 4", "click TeenPattiButton");
        HeadlessClient other = Other("Asha");
        UntilState<TurnBaseState>();
        int away = Table.Game.GetPlayerTurnPosition();
        // With another human present, a pause keeps the player in the room. The other client is
        // told through event 19 that the player is in the background, and the turn does not move.
        Play.Do("pause", "wait 10");
        Assert.Contains(other.Events, e => e.Code == 19 && ((string)e.Content).Contains("\"IsBackground\":true"));
        Assert.Equal(2, Game.Server.Rooms.Single().ActorNumbers.Count);
        Assert.Equal(away, Table.Game.GetPlayerTurnPosition());
        Play.Do("resume", "wait 0.5");
        Assert.Contains(other.Events, e => e.Code == 19 && ((string)e.Content).Contains("\"IsBackground\":false"));
        string turn = (string)other.Events.Last(e => e.Code == 12).Content;
        // The last event 12 the other client received names the turn position the table now shows.
        Assert.Contains("\"Position\":" + Table.Game.GetPlayerTurnPosition() + ",", turn);
        Assert.Equal(4, Table.PlayerContainer.GetAllPlayers().Count);
        Assert.True(Me.gameObject.activeSelf);
    }

    [Fact]
    public void ATypedMessageAndAQuickMessageShowInThePlayersChatBubble()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        Play.Do("wait 8", "click ChatButton", "type MessageInput Hello all", "click SendMessageButton", "wait 0.5");
        Assert.Equal("Hello all", Table.TableController.ChatView0.MessageText.text);
        Play.Do("click ChatButton", "click ChatMessage2", "wait 0.5");
        Assert.Equal("Please play Fast", Table.TableController.ChatView0.MessageText.text);
        Assert.True(Table.TableController.ChatView0.gameObject.activeSelf);
    }

    [Fact]
    public void TheMenuSwitchesTableExitsToTheLobbyAndOpensTheStoreAndTheSettings()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        Play.Do("call PopupHandler.ShowMenuPopup false", "click StoreButton", "wait 1");
        // Exactly three VIP store items are active.
        Assert.Equal(3, Engine.Objects.Count(g => g.name == "VipBuyItemScript(Clone)" && g.activeInHierarchy));
        Assert.Equal("Rs. 0.99", Play.Text("AmountText"));
        // The store's answer still shows after the store was closed.
        Play.Do("call PopupHandler.hideBuyPopup");
        // The notification is posted after the store popup is hidden, and its message must still
        // appear.
        Play.Script<IAPPurchaser>().PostNotification(PopupHandler.IapErrorMessage);
        Assert.Equal("Please download original APK from Play Store", Play.Text("Message"));

        Play.Do("call PopupHandler.ShowMenuPopup false", "click SettingsButton", "wait 1");
        Assert.Equal("Player ID = 1001", Play.Text("PlayerId"));

        string room = Game.Server.Rooms.Single().Name;
        Play.Do("call PopupHandler.ShowMenuPopup false", "click SwitchTableButton");
        UntilState<SetDealerCardsState>();
        // Switching tables puts the player in a new room, and the old room no longer exists.
        Assert.NotEqual(room, Game.Server.Rooms.Single().Name);

        Play.Do("call PopupHandler.ShowMenuPopup true");
        // With the true argument, the menu opens with Switch Table not interactable.
        Assert.False(Play.Script<MenuPopup>().SwitchTableButton.interactable);
        Play.Do("click ExitLobbyButton", "wait 5");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        // Leaving to the lobby empties the server's room list.
        Assert.Empty(Game.Server.Rooms);
    }

    [Fact]
    public void TableInfoShowsTheBootAndTheLimits()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        Play.Do("call PopupHandler.ShowInformationPopup NORMAL_TABLE");
        InfoPopup info = Play.Script<InfoPopup>();
        Assert.Equal(new[] { "Boot Amount : 100", "Max Blind : 4", "Max Chaal : 12,800", "Max Pot : 1,02,400" },
            new[] { info.BootAmountText, info.MaxBlindText, info.MaxChaalText, info.MaxPotText }.Select(t => t.text));
    }

    [Fact]
    public void TheEventMessagePopupShowsAMessageAndClosesWhileTheTableGoesOn()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        Play.Do("call TeenPattiController.ShowEventMessagePopup Double chips tonight");
        Assert.Equal("Double chips tonight", Table.EventMessagePopup.Message.text);
        Assert.True(Table.EventMessagePopup.gameObject.activeInHierarchy);
        Play.Do("wait 0.5", "click OkButton");
        Assert.False(Table.EventMessagePopup.gameObject.activeInHierarchy);
        UntilState<MyTurn>();
    }

    [Fact]
    public void WithdrawingAtTheTableChecksTheAmountThenSendsTheRequestAndShowsTheSuccess()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        // The amount 9000 is over the available chips and is refused. A series of bad amounts
        // follows, each closed with InfoPopupExit, before a valid 600 is sent.
        Play.Do("click Withdraw", "type InputFieldAmount 9000", "type InputFieldPaytmNo 9876543210", "click Ok");
        Assert.Equal("Withdrawn Amount must be less than Available Amount", Play.Text("MsgText"));
        Play.Do("click InfoPopupExit", "type InputFieldAmount 300", "click Ok");
        Assert.Equal("Minimum Withdrawl Amount is 500 Chips", Play.Text("MsgText"));
        // An amount equal to the whole score is also refused, so the amount must be strictly less
        // than the available chips.
        Play.Do("click InfoPopupExit", "type InputFieldAmount " + PlayerConfig.GetPlayerData().Score, "click Ok");
        Assert.Equal("Withdrawn Amount must be less than Available Amount", Play.Text("MsgText"));
        // A non-number amount gets the minimum-amount message.
        Play.Do("click InfoPopupExit", "type InputFieldAmount abc", "click Ok");
        Assert.Equal("Minimum Withdrawl Amount is 500 Chips", Play.Text("MsgText"));
        Play.Do("click InfoPopupExit", "type InputFieldAmount 600", "click Ok", "wait 1");
        Assert.False(Table.TableController.WithdrawPopup.activeSelf);
        Assert.Equal("Withdraw Request Submitted Successfully ! We will get back to you soon.", Play.Text("MsgText"));
        Assert.True(Table.TableController.InfoPopup.activeSelf);
        Assert.Equal("", Play.Script<TableController>().InputFieldAmount.text);
        // The stored request carries user ID 1, the 600 coins and the mobile number exactly as
        // typed.
        Assert.Equal(("1", "600", "9876543210"), (Game.Server.Store.Withdrawals[0].UserId, Game.Server.Store.Withdrawals[0].Coins, Game.Server.Store.Withdrawals[0].MobileNo));
    }

    // J34 from the start: another device joins mid-hand, sits out, plays the next hand and leaves.
    [Fact]
    public void AnotherDeviceJoiningMidHandSitsOutPlaysTheNextHandAndItsSeatGoesWhenItLeaves()
    {
        Sit();
        UntilState<SetDealerCardsState>();
        Play.Do("other Asha", "wait 0.5");
        // The device added by the other command has ID 2; its seat is shown but disabled until the
        // next hand.
        PlayerController asha = Table.PlayerContainer.GetUsingID(2);
        Assert.Equal("Asha", asha.PlayerName.text);
        Assert.True(asha.GetComponent<DisabledState>().DisabledView.activeSelf);
        Assert.DoesNotContain(asha, Table.PlayerContainer.GetActivePlayers());
        UntilState<NextGameWaitState>();
        UntilState<SetDealerCardsState>();
        Assert.Contains(asha, Table.PlayerContainer.GetActivePlayers());
        Play.Do("other leave", "wait 1");
        Assert.False(asha.gameObject.activeSelf);
        Assert.Null(Table.PlayerContainer.GetUsingID(2));
    }


    // J34: a player left with fewer chips than the boot is not dealt the next hand but sent back to the lobby (20).
    [Fact]
    public void APlayerLeftWithFewerChipsThanTheBootIsSentBackToTheLobbyWhenTheNextHandStarts()
    {
        Sit(Pairs, "wait 1");
        // Lowering the server's points before the table opens makes the player start with 1500.
        Game.Server.Store.Users[0].Points = 1500;
        Play.Do("wait 10", "click OpenTable");
        UntilState<MyTurn>();
        Play.Do("click PackButton");
        Until(() => Engine.ActiveScene == "choose_scene");
        Play.Do("wait 3");
        // Both the lobby and the store show 500 chips left after the packed hand.
        Assert.Equal("500", Play.Text("UserCoin"));
        Assert.Equal(500, Game.Server.Store.Users[0].Points);
    }

    // J39: a bot that comes mid-hand sits down at the next deal, seated from event 9 with the others.
    [Fact]
    public void ABotComingMidHandIsSeatedAtTheNextDeal()
    {
        Sit(Pairs);
        // Up to 600 seconds are allowed for a deal with five active seats: the player and four
        // bots.
        Until(() => Now is SetDealerCardsState && Table.PlayerContainer.GetActivePlayers().Count == 5, 600);
        Assert.Equal(4, Table.PlayerContainer.GetActivePlayers().Count(p => p.IsBot && p.PlayerName.text == "Bot"));
        // The log must never have printed this lookup failure while the new bot was seated.
        Assert.DoesNotContain("Photon Id not found", Play.Log);
    }

    // The hammer and show views (no scene of the start holds them) raise their group over its siblings and put it back in its place.
    [Fact]
    public void TheHammerAndShowViewsPutTheGroupTheyRaisedBackInItsPlace()
    {
        // Views holds Group at index 0 and Other at index 1; Group holds Icon, Hammer and Show.
        Transform views = new GameObject("Views").transform, group = new GameObject("Group").transform;
        group.SetParent(views, false);
        new GameObject("Other").transform.SetParent(views, false);
        new GameObject("Icon").transform.SetParent(group, false);
        GameObject hammer = new GameObject("Hammer"), show = new GameObject("Show");
        hammer.transform.SetParent(group, false);
        show.transform.SetParent(group, false);
        HammerIndex h = hammer.AddComponent<HammerIndex>();
        ShowViewIndex v = show.AddComponent<ShowViewIndex>();
        // A short wait lets the added components run their startup before they are used.
        Play.Do("wait 0.02");
        void RaiseAndReset(Action raise, Action reset)
        {
            raise();
            // Raising moves Group to the last index, 1. Reset must return it to 0, its place
            // before the raise.
            Assert.Equal(1, group.GetSiblingIndex());
            reset();
            Assert.Equal(0, group.GetSiblingIndex());
        }
        RaiseAndReset(h.SetPositionOnTop, h.Reset);
        RaiseAndReset(v.SetPositionOnTop, v.Reset);
    }
}
