/*
 * Holds the player ID, the sound and vibration toggles, Facebook sign-in and links to outside
 * pages. Start runs CheckDefault, which reads the stored sound and vibration values to pick each
 * button's sprite. Each toggle click then flips the stored value and swaps the sprite to match.
 * Other buttons open outside pages or hand off to the about and support popups through
 * notifications. Facebook sign-in goes through an FBController created in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class SettingsPopup : MonoBehaviour
{

    public Button btnClose;
    public Button btnFacebookSignIn;
    public Button btnAboutUs;
    public Button btnRateus;
    public Button btnSupport;
    public Button btnSound;
    public Button btnVibrate;
    public Button btnTC;
    public Text PlayerId;
    public FBController FBController;

    /// <summary>
    /// Set in Start from GameController.Instance and used in the Facebook success callback.
    /// </summary>
    IGameController GameControllerInstance;

    public void ShowSettingPopup()
    {
        this.gameObject.SetActive(true);
    }

    void Awake()
    {
        // Created and initialised in Awake, so it is ready before Start wires the sign-in button.
        FBController = new FBController();
        FBController.init();
    }

    public void HideSettingPopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "HideMainOverlay");
    }

    // Use this for initialization
    void Start()
    {
        GameControllerInstance = GameController.Instance;
        btnClose.onClick.AddListener(HideSettingPopup);
        btnAboutUs.onClick.AddListener(ShowAnoutPopup);
        btnSupport.onClick.AddListener(ShowSupportPopup);
        btnFacebookSignIn.onClick.AddListener(FacebookLogin);
        btnTC.onClick.AddListener(() =>
        {
            Application.OpenURL("http://www.google.com");

        });
        CheckDefault();
        var PlayerData = PlayerConfig.GetPlayerData();
        // Set once at Start; later changes to the player ID do not update this text.
        PlayerId.text = "Player ID = " + PlayerData.PlayerId;
        btnSound.onClick.AddListener(() =>
        {
            SoundManager.instance.StartAudioClickSound();
            // A stored value of 1 turns sound off: the button gets the notification1 sprite and
            // tag "1", and 0 is saved. Any other value gets notification2, tag "0", and 1 is
            // saved. This matches CheckDefault, which shows notification1 for any value other than
            // 1.
            int soundSetting = PlayerConfig.GetSoundata();
            if (soundSetting == 1)
            {

                Texture2D texture = Resources.Load("notification1") as Texture2D;
                Sprite newSprite = Sprite.Create(texture, btnSound.image.sprite.textureRect, btnSound.image.sprite.pivot);
                btnSound.image.sprite = newSprite;
                btnSound.tag = "1";
                PlayerConfig.SaveSoundData(0);
            }
            else
            {
                Texture2D texture = Resources.Load("notification2") as Texture2D;
                Sprite newSprite = Sprite.Create(texture, btnSound.image.sprite.textureRect, btnSound.image.sprite.pivot);
                btnSound.image.sprite = newSprite;
                btnSound.tag = "0";
                PlayerConfig.SaveSoundData(1);
                // A second click sound is played only when sound is being switched on.
                SoundManager.instance.StartAudioClickSound();
            }
        });

        btnVibrate.onClick.AddListener(() =>
        {
            SoundManager.instance.StartAudioClickSound();
            int vibrationSetting = PlayerConfig.GetVibrationData();
            // Works like the sound toggle: a stored 1 switches to 0 with the notification1 sprite,
            // and any other value switches to 1 with notification2.
            if (vibrationSetting == 1)
            {

                Texture2D texture = Resources.Load("notification1") as Texture2D;
                Sprite newSprite = Sprite.Create(texture, btnVibrate.image.sprite.textureRect, btnVibrate.image.sprite.pivot);
                btnVibrate.image.sprite = newSprite;
                btnVibrate.tag = "1";
                PlayerConfig.SaveVibrationData(0);
            }
            else
            {
                Texture2D texture = Resources.Load("notification2") as Texture2D;
                Sprite newSprite = Sprite.Create(texture, btnVibrate.image.sprite.textureRect, btnVibrate.image.sprite.pivot);
                btnVibrate.image.sprite = newSprite;
                btnVibrate.tag = "0";
                PlayerConfig.SaveVibrationData(1);
                // Vibrates only on the switch to on.
                SoundManager.instance.vibrate();
            }
        });

        btnRateus.onClick.AddListener(() =>
        {
            // Only Android and iPhone players open a page; on other platforms the button does
            // nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.cards.realpattitirel&hl=en_IN");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("http://www.google.com");
            }
        });
    }

    public void FacebookLogin()
    {
        // The first callback receives the Facebook ID, user name, email and profile picture and
        // passes them to GameController. The second callback takes no arguments. Both close the
        // popup and post "HideMainOverlay".
        FBController.StartFacebookLogin(delegate (string FacebookId, string UserName, string Email, string ProfilePic)
        {
            GameControllerInstance.FacebookLogin(FacebookId, UserName, Email, ProfilePic);
            this.gameObject.SetActive(false);
            NotificationExtensions.PostNotification(this, "HideMainOverlay");
        }, delegate ()
        {
            this.gameObject.SetActive(false);
            NotificationExtensions.PostNotification(this, "HideMainOverlay");
        });
    }

    // Update is called once per frame

    void Update()
    {
    }

    void ShowAnoutPopup()
    {
        SoundManager.instance.StartAudioClickSound();
        // Deactivates without posting "HideMainOverlay", so the overlay stays up for the about
        // popup; the support path does the same.
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "ShowAboutUsPopup");
    }

    void ShowSupportPopup()
    {
        this.gameObject.SetActive(false);
        NotificationExtensions.PostNotification(this, "ShowSupportUsPopup");
    }

    /// <summary>
    /// Tags mirror the sprites: "1" goes with notification1 (a stored value other than 1), and "0"
    /// goes with notification2 (a stored 1).
    /// </summary>
    public void CheckDefault()
    {
        int soundSetting = PlayerConfig.GetSoundata();

        if (soundSetting != 1)
        {

            Texture2D texture = Resources.Load("notification1") as Texture2D;
            Sprite newSprite = Sprite.Create(texture, btnSound.image.sprite.textureRect, btnSound.image.sprite.pivot);
            btnSound.image.sprite = newSprite;
            btnSound.tag = "1";
        }
        else
        {
            Texture2D texture = Resources.Load("notification2") as Texture2D;
            Sprite newSprite = Sprite.Create(texture, btnSound.image.sprite.textureRect, btnSound.image.sprite.pivot);
            btnSound.image.sprite = newSprite;
            btnSound.tag = "0";
        }

        int vibrationSetting = PlayerConfig.GetVibrationData();
        if (vibrationSetting != 1)
        {

            Texture2D texture = Resources.Load("notification1") as Texture2D;
            Sprite newSprite = Sprite.Create(texture, btnVibrate.image.sprite.textureRect, btnVibrate.image.sprite.pivot);
            btnVibrate.image.sprite = newSprite;
            btnVibrate.tag = "1";
        }
        else
        {
            Texture2D texture = Resources.Load("notification2") as Texture2D;
            Sprite newSprite = Sprite.Create(texture, btnVibrate.image.sprite.textureRect, btnVibrate.image.sprite.pivot);
            btnVibrate.image.sprite = newSprite;
            btnVibrate.tag = "0";
        }
    }
}
