/*
 * Each test boots a fresh device and server through the constructor, drives the login scene with
 * typed commands, and then checks three things: the active scene name, the text on screen and the
 * server's user store. A guest or Facebook sign-in that succeeds moves to choose_scene and saves
 * player data. A refused or cancelled sign-in stays on login_scene with no player data and no
 * stored user. The last two tests use push and drop commands to check the logout push and the
 * reconnect overlay after the scene is up.
 */
using System;
using AssemblyCSharp;
using StandIn;
using Xunit;

/// <summary>The login scene's jobs (J1 to J5), run from the start.</summary>
public class LoginJobsTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test starts from its own boot: Facebook
    /// variables cleared, an empty server store and the login scene.
    /// </summary>
    public LoginJobsTests() { Play.Boot(); }


    [Fact]
    public void GuestLogInOpensTheLobbyWithTheNewGuestsNameAndChips()
    {
        // The five seconds of game time let the guest request and the scene change finish before
        // anything is asserted.
        Play.Do("click GuestLoginButton", "wait 5");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        Assert.Equal("Guest", Play.Text("UserName"));
        Assert.Equal("5K", Play.Text("UserCoin"));
        // Index 0 can only be the account this login created, because the boot starts with an
        // empty store.
        Assert.Equal(PlayerConfig.GetPlayerData().UserID, Game.Server.Store.Users[0].UserID);
    }

    [Fact]
    public void AnAccountAlreadyPlayingShowsItsLogoutMessageAndStays()
    {
        // The seeded guest matches this device and is marked as playing, so the login finds this
        // account instead of creating a new one.
        Game.Server.Store.Users.Add(new GameServer.StoredUser { UserID = "7", IsGuest = true, DeviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier, Playing = true });
        Play.Do("click GuestLoginButton", "wait 2");
        Assert.Equal("login_scene", Engine.ActiveScene);
        Assert.Contains("already playing", Play.Text("MessageText"));
        // No player data is saved when the login is refused.
        Assert.Null(PlayerConfig.GetPlayerData());
    }

    [Fact]
    public void FacebookLogInSignsInThatUser()
    {
        // The Facebook user comes from these variables; Boot clears them, which is why the
        // cancelled-login test sees no user.
        Environment.SetEnvironmentVariable("FB_USER_ID", "fb-42");
        Environment.SetEnvironmentVariable("FB_USER_NAME", "Asha Rao");
        Environment.SetEnvironmentVariable("FB_USER_EMAIL", "asha@example.org");
        Play.Do("click FacebookLoginButton", "wait 5");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        Assert.Equal("fb-42", PlayerConfig.GetPlayerData().FacebookID);
        Assert.Contains("Asha", Play.Text("UserName"));
    }

    [Fact]
    public void FacebookLogInWithNoUserIsCancelledAndTheSceneStays()
    {
        Play.Do("click FacebookLoginButton", "wait 3");
        Assert.Equal("login_scene", Engine.ActiveScene);
        // No account reaches the store when the Facebook login has no user.
        Assert.Empty(Game.Server.Store.Users);
    }

    [Fact]
    public void TheSceneConnectsAndFetchesCommonData()
    {
        // No command runs first: the boot alone must connect and fetch the common data.
        Assert.True(PhotonNetwork.connectedAndReady);
        Assert.NotNull(PlayerConfig.GetCommonData());
        // An absent overlay means the connecting overlay was closed again.
        Assert.Null(Play.Object("OverlayInstance"));
    }

    [Fact]
    public void TheSignUpBenefitNotificationShowsTheBonusText()
    {
        Play.Do("call GameController.SignUpBenefit", "wait 1");
        Assert.Equal("Get 10,000 Chips reward", Play.Text("BenefitText"));
    }

    [Fact]
    public void TheDeviceIdReachesTheServerAndALogoutPushReturnsToLogin()
    {
        Play.Do("click GuestLoginButton", "wait 12");
        // The longer wait lets the device token reach the server after the lobby opens.
        Assert.Equal(PlayerConfig.GetDeviceToken(), Game.Server.Store.Users[0].DeviceToken);

        // A push whose additional data has no logout flag must leave the lobby open; only the
        // second push, with logout set to true, returns to login and clears the player data.
        Play.Do("push {\"body\":\"hello\",\"additionalData\":{\"other\":\"1\"}}", "wait 1");
        Assert.Equal("choose_scene", Engine.ActiveScene);
        Play.Do("push {\"body\":\"bye\",\"additionalData\":{\"logout\":\"true\"}}", "wait 1");
        Assert.Equal("login_scene", Engine.ActiveScene);
        Assert.Null(PlayerConfig.GetPlayerData());
    }

    [Fact]
    public void ADroppedConnectionShowsReconnectingThenTheSceneIsConnectedAgain()
    {
        // The short wait catches the progress text before the reconnect completes.
        Play.Do("drop", "wait 0.1");
        Assert.StartsWith("Reconnecting to server....", Play.Text("ProgressTextView"));
        // Eleven seconds of game time are enough for the reconnect to finish and the overlay to
        // close.
        Play.Do("wait 11");
        Assert.True(PhotonNetwork.connectedAndReady);
        Assert.Null(Play.Object("OverlayInstance"));
    }
}
