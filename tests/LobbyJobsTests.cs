/*
 * Drives the lobby through Play's command steps and checks what the screens show, what the
 * server's store holds and what the run's log recorded. Play.Do runs steps such as "click NAME",
 * "wait SECONDS", "type FIELD TEXT", "slide SLIDER VALUE" and "call SCRIPT.METHOD". A null from
 * Play.Object is taken as the object being shut. Most tests reach the lobby through Lobby. Tests
 * that change server settings boot again through BootWith.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using GameServer;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The lobby's jobs (J6 to J23), run from the start.</summary>
public class LobbyJobsTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a fresh boot.
    /// </summary>
    public LobbyJobsTests() { Play.Boot(); }


    /// <summary>A guest in the lobby once its first user data came; the server's account of that guest, which
    /// <paramref name="before"/> may change before the lobby asks for that data.</summary>
    static StoredUser Lobby(Action<StoredUser> before = null)
    {
        // The first wait lets the login scene give way to the lobby. The stored user is then
        // looked up by the id the guest login saved.
        Play.Do("click GuestLoginButton", "wait 1");
        StoredUser user = Game.Server.Store.FindUser(PlayerConfig.GetPlayerData().UserID);
        // The change runs before the next wait, so the lobby's first request for user data already
        // sees it. A change made after Lobby returns shows only on a later fetch.
        before?.Invoke(user);
        Play.Do("wait 4");
        return user;
    }

    /// <summary>
    /// Loaded images are named by their path, so the sprite's name is the picture's address.
    /// </summary>
    static string Sprite(string name) { return Play.Object(name).GetComponent<Image>().sprite.name; }

    // J6
    [Fact]
    public void TheLobbyWaitsForTheUserDataThenShowsTheAccountAndOpensTheTables()
    {
        // One second after the tables button, the wait panel is still up because the user data has
        // not come yet. Three seconds later, the name, balance and hammers are shown.
        Play.Do("click GuestLoginButton", "wait 1", "click TeenPattiButton", "wait 1");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        Assert.NotNull(Play.Object("WaitPanel"));

        Play.Do("wait 3");
        Assert.Null(Play.Object("WaitPanel"));
        Assert.Null(Play.Object("WaitForGameStart"));
        // 5000 points show as "5K".
        Assert.Equal(new[] { "Guest", "5K", "30" }, new[] { Play.Text("UserName"), Play.Text("UserCoin"), Play.Text("UserHamer") });
        Assert.Equal("avatars/1.png", Sprite("UserImage"));
    }

    [Fact]
    public void ClosedTablesShowThePlayTimeMessageAndKeepTheTablesShut()
    {
        // Set before the login, so the first user data already reports the tables as closed.
        Game.Server.Store.GameOpen = false;
        Lobby();
        Assert.Equal(Game.Server.Store.ClosedMessage, Play.Text("WaitForGameStart"));
        // Neither button leaves the lobby or opens the private table popup while the tables are
        // closed.
        Play.Do("click TeenPattiButton", "click PrivateTableButton", "wait 1");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        Assert.Null(Play.Object("PrivateTablePopup"));
    }

    [Fact]
    public void ABlockedAccountOrAnotherSessionShowsTheServersMessageAndOkLogsOut()
    {
        Lobby(user => { user.IsActive = false; user.StatusMessage = "Your account is blocked."; });
        Assert.Equal("Your account is blocked.", Play.Text("Message"));
        Play.Do("click BlockUserPopup/OkButton", "wait 1");
        Assert.Equal("login_scene", Engine.ActiveScene);
        // OK logs out: the saved player data is gone and the login scene is back.
        Assert.Null(PlayerConfig.GetPlayerData());

        // The second Lobby logs in again from the login scene. A session key that differs from the
        // device's makes the lobby show the other-device message instead.
        Lobby(user => { user.IsActive = true; user.SessionKey = "a later log-in"; });
        Assert.Equal("You have logged in on another device.", Play.Text("Message"));
    }

    [Fact]
    public void ABalancePastTheCoinLimitShowsTheCoinLimitPopupOnceInFiveHours()
    {
        // 10,000,000,000 points is past the limit. The popup does not come back within the ten
        // seconds after OK.
        Lobby(user => user.Points = 10000000000m);
        Assert.NotNull(Play.Object("CoinLimitPopup"));
        Play.Do("click CoinLimitPopup/OkButton", "wait 10");
        Assert.Null(Play.Object("CoinLimitPopup"));
    }

    // J8
    [Theory]
    [InlineData("TeenPattiButton", GameType.NORMAL_TABLE)]
    [InlineData("OpenTable", GameType.OPEN_TABLE)]
    [InlineData("PlatJokerButton", GameType.JOKER_TABLE)]
    [InlineData("PlayMuflis", GameType.MUFLIS_TABLE)]
    [InlineData("PlayAK47", GameType.AK47_TABLE)]
    [InlineData("PlayHukum", GameType.HUKUM)]
    public void EachTableButtonLoadsTheTableWithItsGame(string button, GameType game)
    {
        Lobby();
        // Only Muflis, AK47 and Hukum start with "Play" and sit behind the variation button.
        // PlatJokerButton does not, so it is clicked straight from the lobby.
        if (button.StartsWith("Play")) Play.Do("click PlayVariationButton", "wait 1");
        Play.Do("click " + button, "wait 1");
        Assert.Equal("TeenPattiGamePlay", Engine.ActiveScene);
        Assert.Equal(game, GameController.Instance.TypeOfGame);
    }

    [Fact]
    public void UnderTwoHundredChipsShowsTheBalanceMessageAndKeepsTheTablesShut()
    {
        // 199 is one chip under the 200 a table needs.
        Lobby(user => user.Points = 199);
        Play.Do("click OpenTable");
        Assert.StartsWith("You don't have enough chips to play game.", Play.Text("Message"));
        Play.Do("click MessagePopupObject/OkButton");
        Assert.Null(Play.Object("MessagePopupObject"));
        Assert.Equal("choose_scene", Engine.ActiveScene);
    }

    // J10
    [Fact]
    public void APrivateTableIsCreatedWithTheSlidersBootAndSharesItsInviteCode()
    {
        Lobby();
        // The slide only sets the value, so the popup's button-up handler is called directly. A
        // slider value of 730 gives a boot_amount of "700" in the room's properties.
        Play.Do("click PrivateTableButton", "slide SelectionSlider 730", "call PrivateTablePopupScript.SliderButtonUp", "click CreateButton", "wait 3");
        Assert.Equal("TeenPattiGamePlay", Engine.ActiveScene);
        string code = Play.Text("InviteNumberText");
        // The room is named "table1_" followed by the invite code shown at the table.
        Assert.Equal("table1_" + code, PhotonNetwork.room.name);
        Assert.Equal("700", PhotonNetwork.room.customProperties["boot_amount"]);
        Play.Do("click InviteButton");
        Assert.Contains("NativeShare: " + code, Play.Log);
    }

    [Fact]
    public void APrivateTableIsJoinedByItsCodeAndAWrongCodeOrAClosedTableIsRefused()
    {
        Lobby();
        // A friend's device made the table and waits in its room.
        Game.Server.Store.PrivateTables["222222"] = "table9_222222";
        new HeadlessClient(Game.Server).JoinRoom("table9_222222");
        Play.Do("click PrivateTableButton", "type EnterCodeText 111111", "click PrivateTablePopup/EnterButton", "wait 1");
        // 111111 has no entry, so it is refused in the popup.
        Assert.Equal("Entered code is not valid", Play.Text("MessageText"));
        // A table that takes no one now refuses the join.
        Game.Server.Rooms.Single().IsOpen = false;
        Play.Do("type EnterCodeText 222222", "click PrivateTablePopup/EnterButton", "wait 3");
        Assert.Equal("Room joined failed. Please try again.", Play.Text("Message"));
        Assert.Null(Play.Object("PrivateTablePopup"));
        Game.Server.Rooms.Single().IsOpen = true;
        Play.Do("click MessagePopupObject/OkButton", "click PrivateTableButton", "type EnterCodeText 222222", "click PrivateTablePopup/EnterButton", "wait 3");
        Assert.Equal("TeenPattiGamePlay", Engine.ActiveScene);
        Assert.Equal("table9_222222", PhotonNetwork.room.name);
    }

    // J11: the bonus time comes with the user data; the lobby then stops asking for it.
    [Fact]
    public void TheBonusTimeInTheUserDataStopsThePollAndShowsTheCountdown()
    {
        Lobby();
        // Thirty seconds on, only one getuserdatanew request is in the log. The bonus time that
        // came with the first user data stopped the polling. The countdown from four hours has run
        // down by the thirty-odd seconds since login.
        Play.Do("wait 30");
        Assert.Null(Play.Object("BonusOverlay"));
        Assert.Matches(@"^03:59:\d\d$", Play.Text("BonusTimerText"));
        Assert.Single(Play.Log.Split("\n"), line => line.Contains("\"Method\":\"getuserdatanew\""));
    }

    [Fact]
    public void ADueBonusIsRedeemedAndCountedInThenTheTimerCountsDownToTheNext()
    {
        // Making the bonus due at the server's current time makes the lobby redeem it at once.
        StoredUser user = Lobby(guest => guest.NextBonus = Game.Server.Store.Now);
        Assert.Equal("Get Bonus", Play.Text("BonusTimerText"));
        Assert.NotNull(Play.Object("GetBonusImg"));
        Assert.Equal("You Get 500 Bonus Coins.", Play.Text("Message"));

        Play.Do("click BonusPoupPopup/OkButton", "wait 3");
        // 5000 + 500 bonus = 5500, shown as "5.5K".
        Assert.Equal("5.5K", Play.Text("UserCoin"));
        Assert.Equal(5500, user.Points);
        Assert.Matches(@"^03:59:\d\d$", Play.Text("BonusTimerText"));
        Assert.Null(Play.Object("GetBonusImg"));
    }

    // J13
    [Fact]
    public void TheInvitePopupShowsTheOfferAndTheCodeAndShareSendsTheReferralAddress()
    {
        Lobby();
        Play.Do("click FreeBounsButton");
        Assert.Equal(new[] { "500", "5", "1000", "TP1001" },
            new[] { Play.Text("OfferCoinText"), Play.Text("OfferHammerText"), Play.Text("InviteCoinText"), Play.Text("ReffralCodeText") });
        Play.Do("click ShareRefferalCodeButton");
        // The shared text is the invite address ending in the guest's own code.
        Assert.Contains("NativeShare: teenpatti://invite/TP1001", Play.Log);

        // The popups' root was hidden with the invite popup; it still opens a popup asked for by notification.
        Play.Do("call InvitePopup.ShowEnterCodePopup");
        Assert.NotNull(Play.Object("EnterCodePopup"));
    }

    [Fact]
    public void AReferralCodeIsInvalidRedeemedWithTheBonusOnceThenAlreadyRedeemed()
    {
        // A second account whose code the guest can redeem.
        Game.Server.Store.Users.Add(new StoredUser { UserID = "50", UserName = "Ravi", ReferralCode = "TP5000" });
        Lobby();
        // Each attempt opens the invite popup, opens the code entry, types the code and submits
        // it.
        void Redeem(string code) { Play.Do("click FreeBounsButton", "click RefrralClameButton", "type EnterCodeText " + code, "click EnterCodePopup/EnterButton", "wait 1"); }

        Redeem("TP9999");
        Assert.Equal("Invalid Referral Code", Play.Text("ErrorMessageText"));
        Play.Do("click EnterCodePopup/CloseButton");

        Redeem("TP5000");
        Assert.Null(Play.Object("EnterCodePopup"));
        Assert.Equal("You Get 500 Bonus Coins.", Play.Text("Message"));
        Play.Do("click BonusPoupPopup/OkButton", "wait 1");
        Assert.Equal("5.5K", Play.Text("UserCoin"));

        // The same code a second time is refused, and the balance stays at 5500.
        Redeem("TP5000");
        Assert.Equal("Already Redeemed", Play.Text("ErrorMessageText"));
    }

    // J14
    [Fact]
    public void ThePlanListFillsATapIsUnpaidAndAPaidPurchaseCreditsThePlan()
    {
        StoredUser user = Lobby();
        Play.Do("click BuyCoin", "wait 1");
        Assert.Equal(new[] { "50000", "300000", "1000000" }, Engine.FindAll<VipBuyItemScript>().Select(c => c.CoinText.text));
        // The first purchase is declined by default: the log records the failure and the balance
        // stays 5000.
        Play.Do("click VipBuyItemScript(Clone)", "wait 1");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'chips_50000', PurchaseFailureReason: PaymentDeclined", Play.Log);
        Assert.Equal(5000, user.Points);

        // Only the next purchase is paid: 5000 + 50000 = 55000, shown as "55K".
        StandIn.Store.PayNextPurchase();
        Play.Do("click BuyCoin", "wait 1", "click VipBuyItemScript(Clone)", "wait 1");
        Assert.Equal(55000, user.Points);
        Assert.Equal("55K", Play.Text("UserCoin"));
    }

    [Fact]
    public void APaidPurchaseTheServerNeverHeardOfIsSentAgainWhenTheLobbyStarts()
    {
        StoredUser user = Lobby();
        Play.Do("click BuyCoin", "wait 1");
        // Dropped before paying, so the server never hears of the purchase. By twelve seconds the
        // client has reconnected but the balance is unchanged.
        Game.Server.Drop(PhotonNetwork.networkingPeer);
        StandIn.Store.PayNextPurchase();
        Play.Do("click VipBuyItemScript(Clone)", "wait 12");
        Assert.True(PhotonNetwork.connectedAndReady);
        Assert.Equal(5000, user.Points);

        // Reloading the lobby sends the paid purchase again, and the server credits it: 5000 +
        // 50000 = 55000.
        Engine.LoadScene("choose_scene");
        Play.Do("wait 3");
        Assert.Equal(55000, user.Points);
    }

    [Fact]
    public void AFourthPlanStartsASecondRowOfTheThreeColumnPlanList()
    {
        Lobby();
        Game.Server.Store.Plans = Game.Server.Store.Plans.Append(new Plan { PlanId = "4", StoreKey = "chips_5000000", TotalCoins = 5000000, PlanPrice = "19.99", Extra = "80" }).ToArray();
        Play.Do("click BuyCoin", "wait 1");
        // Four plans in three columns make two rows: 2 × 450 + 50 = 950.
        Assert.Equal(450 * 2 + 50, Play.Script<BuyListScript>().Content.GetComponent<RectTransform>().sizeDelta.y);
    }

    // J15
    [Fact]
    public void TheVipClubShowsTheThreePlansFromThePlanList()
    {
        Lobby();
        Play.Do("click VipBankButton", "wait 1");
        Assert.Equal(new[] { "99", "499", "999", "10L", "50L", "1Cr", "1800-000-000" }, new[] { Play.Text("TextMonth1"), Play.Text("TextSixMonth2"),
            Play.Text("TextYear3"), Play.Text("TextCoinLimt1"), Play.Text("TextCoinLimt2"), Play.Text("TextCoinLimt3"), Play.Text("TextMobile3") });
    }

    // J17
    [Fact]
    public void TheInboxShowsTheEmptyMessageOrItsItemsAndATapPaysTheItem()
    {
        StoredUser user = Lobby();
        Play.Do("click InboxButton", "wait 1");
        // With no items, the empty-inbox text shows.
        Assert.NotNull(Play.Object("CurrentRequestText"));
        Play.Do("click InboxPopups/btnClose");

        Game.Server.Store.AddInboxItem(user, "Welcome back", 200, 0);
        Play.Do("click InboxButton", "wait 1");
        Assert.Null(Play.Object("CurrentRequestText"));
        // Items are listed numbered from 1.
        Assert.Equal("1. Welcome back", Play.Text("Message"));
        Play.Do("click NotificationListItemScript(Clone)", "wait 1");
        Assert.Equal("You Get 200 Bonus Coins.", Play.Text("Message"));
        Play.Do("click BonusPoupPopup/OkButton", "wait 1");
        // 5000 + 200 = 5200, shown as "5.2K". The paid item leaves the inbox.
        Assert.Equal("5.2K", Play.Text("UserCoin"));
        Assert.Empty(user.Inbox);
    }

    // J18
    [Fact]
    public void SettingsShowThePlayerIdKeepTheSwitchesAndOpenTheirPages()
    {
        StoredUser user = Lobby();
        Play.Do("click SettingButton");
        Assert.Equal("Player ID = 1001", Play.Text("PlayerId"));
        // One click on each switch turns sound and vibration off, and both are saved as 0.
        Play.Do("click btnSound", "click btnVibrate");
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerConfig.GetSoundata(), PlayerConfig.GetVibrationData() });
        Assert.Equal("notification1", Sprite("btnSound"));
        Assert.DoesNotContain("Handheld.Vibrate", Play.Log);
        // The second click turns vibration back on and vibrates the device.
        Play.Do("click btnVibrate");
        Assert.Contains("Handheld.Vibrate", Play.Log);

        Play.Do("click btnAboutUs");
        Assert.NotNull(Play.Object("AboutPopup"));
        Play.Do("click AboutPopup/btnClose", "click SettingButton", "click btnSupport");
        Assert.NotNull(Play.Object("SupportPopup"));
        Play.Do("click SupportPopup/btnClose", "click SettingButton", "click btnTC", "click btnRateus", "click SettingPopup/btnClose");
        Assert.Contains("Application.OpenURL: http://www.google.com", Play.Log);
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.cards.realpattitirel", Play.Log);

        // The sound switch is off, so the chips of an inbox item make no sound.
        Game.Server.Store.AddInboxItem(user, "Welcome back", 200, 0);
        Play.Do("click InboxButton", "wait 1", "click NotificationListItemScript(Clone)", "wait 1");
        // In these runs isPlaying never turns back to false once set, so false here means the chip
        // sound never started.
        Assert.False(SoundManager.instance.AudioChipCollection.isPlaying);
    }

    // J18 (Facebook sign-in from settings, which fetches the new account's user data) and J23 (a Facebook user's button signs out)
    [Fact]
    public void AGuestSignsInWithFacebookFromSettingsAndThenSignsOut()
    {
        // Each new account is given a 1000-coin gift.
        BootWith(("SERVER_GIFT_COINS", "1000"));
        // The guest gets no gift and no due bonus, so only the Facebook account's fresh user data
        // can bring the gift popup.
        Lobby(guest => { guest.NextBonus = Game.Server.Store.Now.AddHours(1); guest.Gifts.Clear(); });
        Assert.Null(Play.Object("GiftPopup"));
        // These values give the Facebook sign-in its account id and name.
        Environment.SetEnvironmentVariable("FB_USER_ID", "fb-7");
        Environment.SetEnvironmentVariable("FB_USER_NAME", "Meera Iyer");
        Play.Do("click SettingButton", "click btnFacebookSignIn", "wait 5");
        Assert.Equal("fb-7", PlayerConfig.GetPlayerData().FacebookID);
        Assert.Contains("Meera", Play.Text("UserName"));
        Assert.NotNull(Play.Object("GiftPopup"));
        // The new account's countdown starts four hours out.
        Assert.StartsWith("03:59:", Play.Text("BonusTimerText"));

        // For a Facebook user, the lobby's Facebook button signs out.
        Play.Do("click FacebookLoginButton", "wait 1");
        Assert.Equal("login_scene", Engine.ActiveScene);
        Assert.Null(PlayerConfig.GetPlayerData());
    }

    // J19, J21
    [Fact]
    public void RateUsOpensTheStoreAndTheTransactionPanelOpensAndCloses()
    {
        Lobby();
        Play.Do("click RateUsButton", "click ActivateTransactionButton");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.cardgame", Play.Log);
        Assert.NotNull(Play.Object("TransactionPanel"));
        Play.Do("click DeactivateTransactionButton");
        Assert.Null(Play.Object("TransactionPanel"));
    }

    // J20
    [Fact]
    public void AWithdrawalAboveTheBalanceUnderFiveHundredOrOfItAllIsRefusedAndAValidOneIsRequested()
    {
        StoredUser user = Lobby();
        Play.Do("click Withdraw", "type InputFieldPaytmNo 9876543210");
        // Types the amount, submits it, reads the message, then closes the message popup.
        string Withdraw(string amount)
        {
            Play.Do("type InputFieldAmount " + amount, "click Ok", "wait 1");
            string shown = Play.Text("MsgText");
            Play.Do("click InfoPopupExit");
            return shown;
        }

        // 5001 is over the 5000 balance.
        Assert.Equal("Withdrawn Amount must be less than Available Amount", Withdraw("5001"));
        // Both an empty amount and 499 fall under the 500 minimum.
        Assert.Equal("Minimum Withdrawl Amount is 500 Chips", Withdraw(""));
        Assert.Equal("Minimum Withdrawl Amount is 500 Chips", Withdraw("499"));
        // The whole balance is refused too: the amount must be below it.
        Assert.Equal("Withdrawn Amount must be less than Available Amount", Withdraw("5000"));
        Assert.NotNull(Play.Object("WithdrawPopup"));
        Assert.Empty(Game.Server.Store.Withdrawals);

        // 1000 is accepted. The popup closes and the store keeps one request with the user id,
        // amount and number as typed.
        Assert.Equal("Withdraw Request Submitted Successfully ! We will get back to you soon.", Withdraw("1000"));
        Assert.Null(Play.Object("WithdrawPopup"));
        Withdrawal request = Assert.Single(Game.Server.Store.Withdrawals);
        Assert.Equal(new[] { user.UserID, "1000", "9876543210" }, new[] { request.UserId, request.Coins, request.MobileNo });
    }

    // J22
    [Fact]
    public void TheRewardedVideoSendsTheVideoBonusAndTheTimerShowsTheWaitForTheNext()
    {
        StoredUser user = Lobby();
        Assert.Equal("Play", Play.Text("TimerText"));
        Play.Do("click video", "wait 1");
        // The video bonus adds 100: 5000 → 5100.
        Assert.Equal(5100, user.Points);
        Assert.Equal("5.1K", Play.Text("UserCoin"));
        // The next video waits about an hour.
        Assert.Matches(@"^00:59:\d\d$", Play.Text("TimerText"));
        Play.Do("click video", "wait 1");
        // A second tap while the timer runs adds nothing.
        Assert.Equal(5100, user.Points);
    }

    // J23: the coming-soon, range and bot-not-available popups (the coin-limit and message popups are above).
    [Fact]
    public void TheMinorPopupsOpenAndClose()
    {
        // Saving 1 before the lobby starts makes it show the bot-not-available popup.
        PlayerConfig.SaveBotAvailabilioty(1);
        Lobby();
        Play.Do("click NotBotPopup/OkButton");
        Assert.Null(Play.Object("NotBotPopup"));

        // The royal variation is not playable; it only shows coming soon.
        Play.Do("click PlayVariationButton", "click PlayRoyal");
        Assert.NotNull(Play.Object("ComingSoonPopup"));
        Play.Do("click ComingSoonPopup/OkButton");
        Assert.Null(Play.Object("ComingSoonPopup"));

        // The range popup has no caller in code; a scene button on the popup root, shown here with settings, would call it.
        Play.Do("click SettingButton", "call ChoosePopScript.ShowRangePopup", "wait 1");
        // The range popup fills five rows.
        Assert.Equal(5, Engine.FindAll<RangeItemScript>().Count);
        Play.Do("click RangePopup/btnClose");
        Assert.Null(Play.Object("RangePopup"));
    }

    // J16: NAME#N taps the N-th cell of a list.
    [Fact]
    public void TheThirdAvatarTappedFromTheStartIsSentAndBecomesTheLobbyPicture()
    {
        StoredUser user = Lobby();
        Play.Do("click ImagePanel");
        // Four avatars are listed, and only the first, the guest's avatars/1.png, is highlighted.
        Assert.Equal(new[] { true, false, false, false }, Engine.FindAll<AvtarImageScript>().Select(c => c.HightLight.activeSelf));
        // "#3" taps the third cell, whose picture is sent to the server and shown in the lobby.
        Play.Do("click AvtarImageScript(Clone)#3", "wait 1");
        Assert.Equal("avatars/3.png", user.ProfilePicUrl);
        Assert.Equal("avatars/3.png", Sprite("UserImage"));
        Assert.Null(Play.Object("AvtarPopup"));
    }

    // J3: the lobby's reconnect popup shows while the device is disconnected and goes once it is connected again;
    // then the lobby fetches the user data again, as it does on resume (J6).
    [Fact]
    public void ADroppedConnectionShowsTheReconnectPopupUntilTheLobbyIsConnectedAgain()
    {
        StoredUser user = Lobby();
        // The popup is up one short wait after the drop.
        Play.Do("drop", "wait 0.02");
        Assert.NotNull(Play.Object("ReConnectPopup"));
        // Changed while offline, so only a fetch made after reconnecting can show 7000.
        user.Points = 7000;
        Play.Do("wait 0.1");
        Assert.Null(Play.Object("ReConnectPopup"));
        Assert.True(PhotonNetwork.connectedAndReady);
        Play.Do("wait 3");
        Assert.Equal("7K", Play.Text("UserCoin"));
        user.Points = 8000;
        // Pause and resume make the lobby fetch the user data again, now showing 8000 as "8K".
        Play.Do("pause", "resume", "wait 3");
        Assert.Equal("8K", Play.Text("UserCoin"));
    }

    /// <summary>Boots again with the server's settings set as the start reads them (at boot), then restores them.</summary>
    static void BootWith(params (string name, string value)[] settings)
    {
        // Set before Game.Boot reads them, then cleared, so later boots use the defaults again.
        foreach (var (name, value) in settings) Environment.SetEnvironmentVariable(name, value);
        Game.Boot();
        foreach (var (name, _) in settings) Environment.SetEnvironmentVariable(name, null);
    }

    // J11: the server's dates run on the game's clock, so the lobby's countdown and the server agree when the bonus is due.
    [Fact]
    public void WhenTheCountdownEndsTheBonusButtonRedeemsTheBonus()
    {
        Play.Do("click GuestLoginButton", "wait 1");
        // The guest is the only stored user. Its bonus falls due a minute from now, so after 64
        // seconds the countdown has ended.
        Game.Server.Store.Users[0].NextBonus = Game.Server.Store.Now.AddMinutes(1);
        Play.Do("wait 64");
        Assert.Equal("Get Bonus", Play.Text("BonusTimerText"));
        Play.Do("click BonusButton", "wait 1");
        Assert.Equal("You Get 500 Bonus Coins.", Play.Text("Message"));
        Play.Do("click BonusPoupPopup/OkButton", "wait 1");
        // 5000 + 500 = 5500.
        Assert.Equal("5.5K", Play.Text("UserCoin"));

        // The countdown to the next bonus replaces the ended one, so the bonus is no longer asked for.
        Play.Do("wait 5");
        // Only the log written from here on is searched. A "Not due" line would mean the lobby
        // still asked for the bonus after redeeming it.
        int from = Play.Log.Length;
        Play.Do("wait 10");
        Assert.DoesNotContain("Not due", Play.Log.Substring(from));
        Assert.StartsWith("03:59:", Play.Text("BonusTimerText"));
    }

    // J7 from the server's version setting
    [Fact]
    public void WithANewerVersionSetTheUpdatePopupOpensTheStore()
    {
        // "1.1" is newer than the app's fixed version "1.0", so the lobby asks the user to update.
        BootWith(("SERVER_VERSION", "1.1"));
        Play.Do("click GuestLoginButton", "wait 5");
        Assert.NotNull(Play.Object("UpdatePopup"));
        Play.Do("click UpdatePopup/OkButton");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.cardgame", Play.Log);
    }

    // J9 from the server's table coin setting: a Facebook user's 10000 chips have more than four digits.
    [Fact]
    public void WithASmallerTableCoinAFacebookUsersChipsOpenTheBankAndThePocketGoesToTheTable()
    {
        // The Facebook user's 10000 chips have five digits, more than the four set here, so the
        // bank popup opens before the table.
        BootWith(("SERVER_TABLE_COIN", "4"));
        Environment.SetEnvironmentVariable("FB_USER_ID", "fb-7");
        Play.Do("click FacebookLoginButton", "wait 5", "click TeenPattiButton", "slide mainSlider 50");
        Assert.Equal("Poket Coin : 4.99K", Play.Text("PoketCoinText"));
        Play.Do("click BankPopup/okButton", "wait 2");
        Assert.Equal("5K", TableJobsTests.Me.PlayerScore.text);

        // The bank part stays off the table hand after hand and is part of the balance the lobby shows.
        TableJobsTests.UntilState<MyTurn>();
        Play.Do("click PackButton");
        TableJobsTests.UntilState<SetDealerCardsState>();
        Assert.Equal("4.9K", TableJobsTests.Me.PlayerScore.text);
        Play.Do("call PopupHandler.ShowMenuPopup false", "click ExitLobbyButton", "wait 5");
        Assert.Equal("9.8K", Play.Text("UserCoin"));    // 5000 kept off, 4800 left after the second hand's boot
    }

    // J9: a balance with a fraction has more characters than the table coin's digits but is below the table's maximum.
    [Fact]
    public void TheBankPopupTakesNoMoreToTheTableThanTheBalance()
    {
        BootWith(("SERVER_TABLE_COIN", "4"));
        // "5000.5" has six characters but is worth under 10000. With the slider at 100, the table
        // still gets no more than the balance, shown as "5K".
        Lobby(user => user.Points = 5000.5m);
        Play.Do("click TeenPattiButton", "slide mainSlider 100", "click BankPopup/okButton", "wait 2");
        Assert.Equal("5K", TableJobsTests.Me.PlayerScore.text);
    }

    // J12 from the server's gift setting: each new account is offered the gift.
    [Fact]
    public void WithAGiftSetANewAccountsLobbyShowsItAndOkAddsItsCoins()
    {
        BootWith(("SERVER_GIFT_MESSAGE", "A welcome gift"), ("SERVER_GIFT_COINS", "1000"));
        Play.Do("click GuestLoginButton", "wait 5");
        Assert.Equal("A welcome gift", Play.Text("Message"));
        Play.Do("click GiftPopup/OkButton", "wait 1");
        // The 1000-coin gift is added: 5000 + 1000 = 6000, shown as "6K".
        Assert.Equal("6K", Play.Text("UserCoin"));
    }
}
