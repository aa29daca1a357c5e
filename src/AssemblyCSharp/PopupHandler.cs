/*
 * Opens and closes the game's popups under one root object. Each Show method activates this root
 * and then one child canvas or object, while CloseOverlay deactivates only the root. Named
 * notifications reach the class through observers registered in Awake and removed in OnDestroy;
 * these cover close, about, support, store, settings and in-app-purchase error. Opening the store
 * first passes the platform name and app version to GameController and then shows the buy canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class PopupHandler : MonoBehaviour
	{
		/// <summary>
		/// Both this name and HideMainOverlay lead to CloseOverlay.
		/// </summary>
		public static readonly string CLOSE_OVERLAY = "PopupHandler.close";

		/// <summary>
		/// Awake and OnDestroy pass literal strings that equal these values, so changing a value
		/// here also means changing both lists; ShowSettingPopups has the value "ShowSettingPopup".
		/// </summary>
		public const string HideMainOverlay = "HideMainOverlay";

		public const string ShowAboutUsPopup = "ShowAboutUsPopup";

		public const string ShowSupportUsPopup = "ShowSupportUsPopup";

		public const string ShowStorePopup = "ShowStorePopup";

		public const string ShowSettingPopups = "ShowSettingPopup";

		public const string IapErrorMessage = "IapErrorMessage";

		/// <summary>
		/// Each Canvas or GameObject is what gets activated, and the script beside it is used for
		/// setup before showing, as with DisableSwitchTable, SetValues and SetMessage.
		/// </summary>
		public Canvas MenuPopup;

		public MenuPopup MenuPopupInstance;

		public Canvas ChatPopup;

		public ChatPopup ChatPopupInstance;

		public Canvas InformationPopup;

		public InfoPopup InformationPopupInstance;

		public Canvas SettingPopup;

		public SettingsPopup SettingPopupInstance;

		public Canvas AboutPopup;

		public AboutUsPopup AboutUsPopup;

		public Canvas SupportPopup;

		public SupportPopup SupportUsPopup;

		public Canvas BuyPopup;

		public BuyPopup BuyPopupScript;

		public GameObject MessagePopupObject;

		public MessagePopupScript MessagePopup;

		public GameObject BotNotAvailabelPopup;

		public BotNotAvailablePopupScript BotNotAvailablePopupScript;

		private void Awake()
		{
			// The handlers stay subscribed while the root is closed, so a notification can open it
			// again; every subscription here has a matching removal in OnDestroy.
			this.AddObserver(CloseOverlay, PopupHandler.CLOSE_OVERLAY);
			this.AddObserver(CloseOverlay, "HideMainOverlay");
			this.AddObserver(ShowAboutPopup, "ShowAboutUsPopup");
			this.AddObserver(ShowSupportPopup, "ShowSupportUsPopup");
			this.AddObserver(MenuBuyPopup, "ShowStorePopup");
			this.AddObserver(MenuSettingPopup, "ShowSettingPopup");
			this.AddObserver(ShowMessagePopupIap, "IapErrorMessage");
		}

		private void OnDestroy()
		{
			this.RemoveObserver(CloseOverlay, PopupHandler.CLOSE_OVERLAY);
			this.RemoveObserver(CloseOverlay, "HideMainOverlay");
			this.RemoveObserver(ShowAboutPopup, "ShowAboutUsPopup");
			this.RemoveObserver(ShowSupportPopup, "ShowSupportUsPopup");
			this.RemoveObserver(MenuBuyPopup, "ShowStorePopup");
			this.RemoveObserver(MenuSettingPopup, "ShowSettingPopup");
			this.RemoveObserver(ShowMessagePopupIap, "IapErrorMessage");
		}

		/// <summary>
		/// Only the root is turned off, so a child canvas left active stays active and shows again
		/// the next time any Show method activates the root.
		/// </summary>
		public void CloseOverlay(object sender, object args)
		{
			base.gameObject.SetActive(false);
		}

		public void MenuSettingPopup(object sender, object args)
		{
			ShowSettingPopup();
		}

		/// <summary>
		/// Android gives "Android" and iPhone gives "iOs"; any other platform, such as the editor,
		/// passes an empty platform string with the version.
		/// </summary>
		public void MenuBuyPopup(object sender, object args)
		{
			string version = Application.version;
			string platform = string.Empty;
			if (Application.platform == RuntimePlatform.Android)
			{
				platform = "Android";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = "iOs";
			}
			GameController.Instance.GetBuyPlane(platform, version);
			ShowBuyPopup();
		}

		/// <summary>
		/// Passing false makes no call on the menu script.
		/// </summary>
		public void ShowMenuPopup(bool DisableSwitchTable)
		{
			base.gameObject.SetActive(true);
			MenuPopup.gameObject.SetActive(true);
			if (DisableSwitchTable)
			{
				MenuPopupInstance.DisableSwitchTable();
			}
		}

		public void ShowChatPopup()
		{
			base.gameObject.SetActive(true);
			ChatPopup.gameObject.SetActive(true);
		}

		public void ShowInformationPopup(GameType Type)
		{
			base.gameObject.SetActive(true);
			// The information values are filled before their canvas becomes active.
			InformationPopupInstance.SetValues();
			InformationPopup.gameObject.SetActive(true);
		}

		public void ShowSettingPopup()
		{
			base.gameObject.SetActive(true);
			SettingPopup.gameObject.SetActive(true);
		}

		public void ShowBuyPopup()
		{
			base.gameObject.SetActive(true);
			BuyPopup.gameObject.SetActive(true);
		}

		public void ShowAboutPopup(object sender, object args)
		{
			base.gameObject.SetActive(true);
			AboutPopup.gameObject.SetActive(true);
		}

		public void ShowSupportPopup(object sender, object args)
		{
			base.gameObject.SetActive(true);
			SupportPopup.gameObject.SetActive(true);
		}

		/// <summary>
		/// Unlike CloseOverlay, this turns off both the root and the buy canvas.
		/// </summary>
		public void hideBuyPopup()
		{
			base.gameObject.SetActive(false);
			BuyPopup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The root and message object are activated before the text is set and Show is called on
		/// the script.
		/// </summary>
		public void ShowMessagePopup(string Message)
		{
			base.gameObject.SetActive(true);
			MessagePopupObject.SetActive(true);
			MessagePopup.SetMessage(Message);
			MessagePopup.Show();
		}

		public void ShowMessagePopupIap(object sender, object args)
		{
			// hideBuyPopup turns the root off, and ShowMessagePopup turns it back on at once, so
			// the buy canvas ends hidden and the fixed message ends visible.
			hideBuyPopup();
			ShowMessagePopup("Please download original APK from Play Store");
		}

		public void ShowBotNotAvailablePopup()
		{
			base.gameObject.SetActive(true);
			BotNotAvailabelPopup.gameObject.SetActive(true);
		}
	}
}
