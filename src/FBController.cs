/*
 * Plain helper class around the Facebook Unity SDK. init starts the SDK or, if it is already
 * started, signals app activation. StartFacebookLogin stores the caller's success and failure
 * delegates and requests read permissions. AuthCallback then queries the Graph API for the user's
 * profile, and FBAPICallback reports id, full name, email and a picture URL through the success
 * delegate. Graph errors call the failure delegate, while a cancelled login only logs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FBController
{

    public delegate void FacebookSuccessDelegate(string FacebookID, string Username, string Email, string ProfilePic);
    public delegate void FacebookFailureDelegate();

    /// <summary>
    /// Per-instance delegates, so a second StartFacebookLogin on the same instance replaces the
    /// earlier pair.
    /// </summary>
    FacebookSuccessDelegate FBSuccessDelegate;
    FacebookFailureDelegate FBFailureDelegate;

    public void init()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

	void InitCallback ()
	{
		if (FB.IsInitialized) {
			// Signal an app activation App Event
			FB.ActivateApp();
			
			// Share dialogs are set to web mode as soon as initialization succeeds.
			FB.Mobile.ShareDialogMode = global::Facebook.Unity.ShareDialogMode.WEB;

		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// The SDK calls this when its UI covers or uncovers the game; a timeScale of 0 freezes
	/// time-scaled updates until the game is shown again.
	/// </summary>
	void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		} else {
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// On a successful login this requests id, first and last name and email; the answer arrives in
	/// FBAPICallback.
	/// </summary>
	void AuthCallback (ILoginResult result)
	{
		if (FB.IsLoggedIn) {
			AccessToken aceessToken = AccessToken.CurrentAccessToken;
			FB.API ("/me?fields=id,first_name,last_name,email", HttpMethod.GET, FBAPICallback);
			
		} else {
			Debug.Log ("User cancelled login");
		}
	}

	void FindFriends(IDictionary data)
	{
		FB.API("/me/friends?fields=id,name", HttpMethod.GET, FBAPICallbackFrands);

	}
	/// <summary>
	/// Collects the id of each friend entry, using an empty string when an entry has none. The
	/// casts assume the Graph response shape, and a response with no data key throws.
	/// </summary>
	void FBAPICallbackFrands(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			// Error Occured!
			if (FBFailureDelegate != null)
			{
				FBFailureDelegate();
			}
		}
		else
		{
			Debug.Log("I have: " + result.ToString());
			
			List<object> FriendList = result.ResultDictionary["data"] as List<object>;

			List<string> FriendListIDs = new List<string>();

			for (int i = 0; i < FriendList.Count; i++)
			{
				string FriendId = getDataValueForKey((Dictionary<string, object>)FriendList[i], "id");
				FriendListIDs.Add(FriendId);
			}

			if (FBSuccessDelegate != null)
			{
			}
		}
	}

	void FBAPICallback(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			// Error Occured!
			if (FBFailureDelegate != null)
			{
				FBFailureDelegate();
			}
		}
		else
		{
			string UserId =  Utilities.GetValueOrDefault<string>(result.ResultDictionary, "id", false);
			string UserFirstName = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "first_name", false);
			string UserLastName = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "last_name", false);
			string Email = Utilities.GetValueOrDefault<string>(result.ResultDictionary, "email", false);
			string ProfilePic = string.Empty;
			// A picture URL is built only when an id came back; otherwise an empty string is
			// passed.
			if (!string.IsNullOrEmpty(UserId))
			{
				ProfilePic = "https://graph.facebook.com/" + UserId + "/picture?type=large&return_ssl_resources=1";
			}
				

			if (FBSuccessDelegate != null)
			{
				// The display name joins first and last name with one space, e.g. first "X" and
				// last "Y" give "X Y".
				FBSuccessDelegate(UserId, UserFirstName + " " + UserLastName, Email, ProfilePic);
			}

		}
	}

    void FacebookLogin()
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions(perms, AuthCallback);

    }

    /// <summary>
    /// Needs the SDK initialized through init, because the login request goes through FB.
    /// </summary>
    public void StartFacebookLogin(FacebookSuccessDelegate SuccessDelegate, FacebookFailureDelegate FailureDelegate)
    {
        FBSuccessDelegate = SuccessDelegate;
        FBFailureDelegate = FailureDelegate;
        FacebookLogin();
    }

    public void Facebooklogout()
    {
        FB.LogOut();
    }

    /// <summary>
    /// Returns an empty string for a missing key; a value that is not a string makes the cast
    /// throw.
    /// </summary>
    string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict.TryGetValue(key, out value))
        {
            return (string)value;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Opens an app invite only on Android and iOS, and other platforms do nothing. The result is
    /// only logged in AppInviteCallback.
    /// </summary>
    public void facebookInviteOnClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            FB.Mobile.AppInvite(
                new Uri("http://www.google.com"),
                new Uri("http://i.imgur.com/zkYlB.jpg"),
                AppInviteCallback);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            FB.Mobile.AppInvite(
                new Uri("http://www.google.com"),
                new Uri("http://i.imgur.com/zkYlB.jpg"),
                AppInviteCallback);
        }
    }


    private void AppInviteCallback(IAppInviteResult result)
    {
		Debug.Log ("Result of invite " + result.RawResult);
    }
}
