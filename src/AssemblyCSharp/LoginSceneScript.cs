/*
 * Runs the login screen. It keeps reconnecting to Photon, asks the game controller for common data
 * until the sign-up bonus arrives, and starts a guest or Facebook login. Two coroutines read the
 * same connection state. ReconnectPhoton loops until PhotonNetwork.connectedAndReady is true.
 * GetBonus requests data while connected and stops once the SignUpBenefit observer sets
 * isDefaultData. Both login paths show the overlay's progress loader, and LoginSuccessfully or the
 * Alreadylogin observer hides it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OneSignalPush;
using Photon;
using Photon.Chat;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ExitGames.Client.Photon.Chat;
using AssemblyCSharp;
using ExitGames.Client.Photon.LoadBalancing;

namespace AssemblyCSharp
{
	public class LoginSceneScript : BaseScene 
	{
		/// <summary>
		/// Notification names that the observers below are registered under.
		/// </summary>
		public const string SignUpBenefit = "SignUpBenefit";
		public const string GetChatMessage = "GetChatMessage";
		public const string Alreadylogin = "Alreadylogin";

		public Button GuestLoginButton;
		public Button FacebookLoginButton;
	    public LoginOverlay OverlayInstance;
		private IGameController GameControllerInstance;
		public FBController FBController;
		private Coroutine ReconnectCoroutine;
		public Text BenefitText;
		public Text MessageText;
		/// <summary>
		/// Set only by GetSignupBenefit, and it ends the polling loop in GetBonus.
		/// </summary>
		public bool isDefaultData = false;

		#region Unity_Methods

		private void Awake()
		{
			FBController = new FBController ();
			FBController.init ();
		}

		private void OnEnable()
		{
			// Observers are added here and removed in OnDisable, so a disabled scene gets no
			// notifications.
			this.AddObserver (GetSignupBenefit, SignUpBenefit);
			this.AddObserver (UserAlreadyLogin, Alreadylogin);
		}

		void OnDisable()
		{
			this.RemoveObserver (GetSignupBenefit, SignUpBenefit);
			this.RemoveObserver (UserAlreadyLogin, Alreadylogin);
		}

		private void Start()
		{
			// Stops the screen from dimming while the connection and login are pending.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			MessageText.text = string.Empty;
			GameControllerInstance = GameController.Instance;
			// Start must run before any button is pressed, because the controller reference and
			// the click listeners are set here.
			GameControllerInstance.AttachScene (this);
			StartCoroutine (GetBonus ());
	
			GuestLoginButton.onClick.AddListener (
			delegate {
					SoundManager.instance.StartAudioClickSound ();
					OverlayInstance.ShowProgres ();
					GameControllerInstance.GuestLogin ();
				});

			FacebookLoginButton.onClick.AddListener (FacebookLogin);

			CheckForConnection ();
		}

		/// <summary>
		/// Resuming from pause re-checks the connection, while pausing does nothing.
		/// </summary>
		private void OnApplicationPause(bool IsPause)
		{
			if (!IsPause) 
			{
				CheckForConnection ();
			}
		}

		private void OnDestroy()
		{
			
		}

		public void FacebookLogin()
		{
			SoundManager.instance.StartAudioClickSound ();
			// On success, the Facebook details are stored in PlayerPrefs with FbLogin set to 1
			// before they are passed to the game controller.
			FBController.StartFacebookLogin (delegate(string FacebookId, string UserName, string Email, string ProfilePic) 
				{
					OverlayInstance.ShowProgres ();
					PlayerPrefs.SetInt("FbLogin",1);
					PlayerPrefs.SetString("FacebookId",FacebookId);
					PlayerPrefs.SetString("UserName",UserName);
					PlayerPrefs.SetString("Email",Email);
					PlayerPrefs.SetString("ProfilePic",ProfilePic);

					
					GameControllerInstance.FacebookLogin (FacebookId, UserName, Email, ProfilePic);
							
				}, 
				delegate 
					{

					});
		}

		private static void HandleNotificationOpened(OSNotificationOpenedResult result)
		{
		}

		private static void HandleNotificationReceived(OSNotification notification) 
		{
			OSNotificationPayload payload = notification.payload;
			string message = payload.body;
			Dictionary<string,object> additionalData = payload.additionalData;
			// A payload without additional data or without the "logout" key is ignored.
			if (additionalData == null || !additionalData.TryGetValue("logout", out object logout) || logout == null)
			{
				return;
			}

			Debug.Log ("Notification Data  "+logout.ToString () +"    message "+message);

			string logoutValue=logout.ToString ();
			// The comparison is exact, so only the string "true" posts ExitToSeen; "True" or "1"
			// do not.
			if(!String.IsNullOrEmpty(logoutValue) && logoutValue.Equals("true"))
			{
				logoutValue.PostNotification ("ExitToSeen");
			}

			MonoBehaviour.print("GameControllerExample:HandleNotificationReceived: " + message);
			MonoBehaviour.print("displayType: " + notification.displayType);
		}

		/// <summary>
		/// Any running reconnect loop is stopped before a new one starts, so at most one runs.
		/// Start, resuming from pause and ServerDisconnected all call this.
		/// </summary>
		private void CheckForConnection()
		{
			if (ReconnectCoroutine != null) {
				StopCoroutine (ReconnectCoroutine);
			}


			ReconnectCoroutine = StartCoroutine (ReconnectPhoton ());
		}

		/// <summary>
		/// Waits one frame, then calls Reconnect every 10 seconds until connectedAndReady. After
		/// that it hides the overlay and requests the common data.
		/// </summary>
		public IEnumerator ReconnectPhoton ()
		{
			yield return null;
			OverlayInstance.ShowProgress ("Reconnecting to server....");
			while (!PhotonNetwork.connectedAndReady) {
				PhotonNetwork.Reconnect ();
				yield return new WaitForSeconds (10f);
			}
			OverlayInstance.HideProgress ();
			GameController.Instance.GetCommonData ();
		}

		private void LoadNextScene()
		{
			SceneManager.LoadScene ("choose_scene");
		}
		#endregion

		#region AppControllers_Delegates
		public override void ServerConnected()
		{
		}

		public override void ServerDisconnected()
		{
			CheckForConnection();
		}

		/// <summary>
		/// Hides the progress loader from the login buttons, then leaves for choose_scene.
		/// </summary>
		public override void LoginSuccessfully()
		{
			OverlayInstance.HideProgress ();
			LoadNextScene ();
		}

		#endregion

		#region Observers

		public void GetSignupBenefit(object sender,object args)
		{
			isDefaultData = true;
			SetDefaultData ();
		}

		/// <summary>
		/// Expects signupbenefit to hold at least one entry; only the first entry's FacebookPoint
		/// is shown.
		/// </summary>
		public void SetDefaultData()
		{
			JsonData.JsonUtils.CommonUserDataPojo commonUserDataPojoInstance = PlayerConfig.GetCommonData ();
			JsonData.JsonUtils.SignUpBenefit[] bonus = commonUserDataPojoInstance.signupbenefit;

			String TextData = "Get "+ CommonUtils.FormatScore(bonus[0].FacebookPoint) + " Chips reward";
			BenefitText.text = TextData;
		}
		#endregion

		/// <summary>
		/// While connected it requests common data and then waits 5 seconds; while disconnected it
		/// checks again every frame.
		/// </summary>
		public IEnumerator GetBonus()
		{
			yield return null;

			while (!isDefaultData) 
			{
				if (PhotonNetwork.connectedAndReady) {
					GameController.Instance.GetCommonData ();
					yield return new WaitForSeconds (5);
				}
				yield return null;
			}
		}

		public void UserAlreadyLogin(object sender,object args)
		{
			OverlayInstance.HideProgress ();
			// The args are cast to UserPojo. MessageText changes only when AlreadyPlaying is true.
			JsonData.JsonUtils.UserPojo userPojo =(JsonData.JsonUtils.UserPojo) args;



			if (userPojo.AlreadyPlaying)
			{
				MessageText.text = userPojo.LogoutMsg;
			}
				
		}
	}
}
