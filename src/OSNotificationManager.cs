/*
 * Sets up OneSignal push notifications once for the app and sends the device's push id to the game
 * server. A single instance survives scene loads. Start initialises OneSignal with received and
 * opened handlers, and Update polls each frame until a subscribed push id is available to store
 * and forward. Forwarding waits in a coroutine until player data and the Photon connection are
 * ready. A received notification whose additional data has "logout" equal to "true" is turned into
 * an "ExitToSeen" notification.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using JsonData;
using System.Collections;
using System.Collections.Generic;
using OneSignalPush.MiniJSON;
using AssemblyCSharp;

    public class OSNotificationManager : MonoBehaviour
    {
        private string DeviceToken;

        private static OneSignal.NotificationReceived gl;
        public static OSNotificationManager  Instance { get { return instance; } }
    

        /// <summary>
        /// Keeps the first instance; any later copy destroys its GameObject and returns before it
        /// can overwrite instance.
        /// </summary>
        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(this.gameObject);
                return;
            }
            instance = this;
            GameObject.DontDestroyOnLoad(this);
        }
  
        // Use this for initialization
        private void Start()
        {
            OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.VERBOSE, OneSignal.LOG_LEVEL.NONE);
            // The received and opened callbacks are attached in the builder before EndInit
            // completes initialisation.
            OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null).HandleNotificationReceived(HandleNotificationReceived)
                .HandleNotificationOpened(HandleNotificationOpened).EndInit();
            // Notifications that arrive while the app is in focus are still shown as system
            // notifications.
            OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

            OneSignal.permissionObserver += OneSignal_permissionObserver;
            OneSignal.subscriptionObserver += OneSignal_subscriptionObserver;

            // The permission and subscription state is queried only on a device, not in the
            // editor.
            if (!Application.isEditor)
            {
                OneSignal.GetPermissionSubscriptionState();
            }

            // Sound and vibration are enabled one second after Start; Invoke finds ConfigSettings
            // by name, so renaming that method means changing this string too.
            Invoke("ConfigSettings", 1f);

        }

        void ConfigSettings()
        {
            OneSignal.EnableSound(true);
            OneSignal.EnableVibrate(true);
        }

        void OneSignal_subscriptionObserver(OSSubscriptionStateChanges stateChanges)
        {

        }

        void OneSignal_permissionObserver(OSPermissionStateChanges stateChanges)
        {

        }

        private static void HandleNotificationReceived(OSNotification notification)
        {
            OSNotificationPayload payload = notification.payload;
            string message = payload.body;

            print("GameControllerExample:HandleNotificationReceived: " + message);
            print("displayType: " + notification.displayType);

            Dictionary<string, object> additionalData = payload.additionalData;

            if (additionalData == null)
            {
                Debug.Log("[HandleNotificationReceived] Additional Data == null");
                return;
            }

            Debug.Log("[HandleNotificationReceived] message " + message + "" + ", additionalData: " + Json.Serialize(additionalData));

            object logout;
            // Missing or null "logout" data ends handling without any action.
            if (!additionalData.TryGetValue("logout", out logout) || logout == null)
            {
                return;
            }


            Debug.Log("Notification Data  " + logout.ToString() + "    message " + message);

            string value = logout.ToString();
            // The comparison is exact and case sensitive, so "True" does not log out; the string
            // itself is posted as the sender.
            if (!String.IsNullOrEmpty(value) && value.Equals("true"))
            {
                value.PostNotification("ExitToSeen");
                return;
            }
            else
            {
                return;
            }
        }

        public void HandleNotificationOpened(OSNotificationOpenedResult result)
        {
            // Opening any notification clears all shown OneSignal notifications.
            OneSignal.ClearOneSignalNotifications();
        }

        void LoadSceneAdditive(string scene)
        {
            SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        }
    
        // Update is called once per frame
        void Update()
        {
            string device = PlayerConfig.GetDeviceToken();
            if (!Application.isEditor)
            {
                // Runs only while no usable token is stored: either empty or the literal value
                // below.
                if (device == "123456" || String.IsNullOrEmpty(device))
                {
                    if (OneSignal.GetPermissionSubscriptionState().subscriptionStatus.subscribed)
                    {
                        DeviceToken = OneSignal.GetPermissionSubscriptionState().subscriptionStatus.userId;
                        if (DeviceToken != null)
                        {
                            // The id is saved locally before the server update starts.
                            PlayerConfig.SaveDeviceTone(DeviceToken);
                            StartCoroutine(UpdateToken(DeviceToken));
                        }
                    }
                }
            }
        }

        public IEnumerator UpdateToken(string token)
        {
            // Retries every 5 seconds until the player has a UserID and Photon is connected and
            // ready, then sends the token once and stops.
            while (true)
            {
                PlayerDataModel PlayerData = PlayerConfig.GetPlayerData();
                if (PlayerData != null)
                {
                    string UserID = PlayerData.UserID;
                    if (PhotonNetwork.connectedAndReady && !String.IsNullOrEmpty(UserID))
                    {
                        GameController.Instance.UpdateDeviceToken(token);
                        break;
                    }
                }
            
                yield return new WaitForSeconds(5);        
            }        
        }

        static OSNotificationManager instance = null;
    }
