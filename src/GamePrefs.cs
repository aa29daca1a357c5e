/*
 * Stores player profile, session and setting values as strings in Unity PlayerPrefs, with one
 * static save/get pair per key. Each setter writes its key and then calls PlayerPrefs.Save, so the
 * value is flushed at once rather than at application quit. Each getter returns an empty string
 * when its key is unset, except the sound and vibrate getters, which fall back to "true".
 * saveUserData takes a dictionary of fields and hands each one to its setter, so values stored
 * that way are read back through the matching getters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Has no fields and empty lifecycle methods; the static accessors work without the component being
/// in a scene.
/// </summary>
public class GamePrefs : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    public static void saveFBId(string facebookid)
    {
        PlayerPrefs.SetString("FacebookId", facebookid);
        // Flushing on every setter keeps the value from being lost if the app is killed, but a run
        // of setters writes to disk once per call.
        PlayerPrefs.Save();
    }

    public static string getFBId()
    {
        // An unset key and a stored empty string both come back as "", so callers cannot tell them
        // apart.
        return PlayerPrefs.GetString("FacebookId", string.Empty);
    }

    public static void saveUserEmail(string email)
    {
        PlayerPrefs.SetString("Email", email);
        PlayerPrefs.Save();
    }

    public static string getUserEmail()
    {
        return PlayerPrefs.GetString("Email", string.Empty);
    }



    public static void saveUserName(string userName)
    {
        PlayerPrefs.SetString("Name", userName);
        PlayerPrefs.Save();
    }

    public static string getUserName()
    {
        return PlayerPrefs.GetString("Name", string.Empty);
    }

    public static void saveUserProfilePicUrl(string userProfilePicUrl)
    {
        PlayerPrefs.SetString("Pic", userProfilePicUrl);
        PlayerPrefs.Save();
    }

    public static string getUserProfilePicUrl()
    {
        return PlayerPrefs.GetString("Pic", string.Empty);
    }

    public static void saveFacebookAccessToken(string facebookAccessToken)
    {
        PlayerPrefs.SetString("FacebookToken", facebookAccessToken);
        PlayerPrefs.Save();
    }

    public static string getFacebookAccessToken()
    {
        return PlayerPrefs.GetString("FacebookToken", string.Empty);
    }

    public static void saveUniqueDeviceIdentifier(string deviceUniqueIdentifier)
    {
        PlayerPrefs.SetString("DeviceId", deviceUniqueIdentifier);
        PlayerPrefs.Save();
    }

    public static string getUniqueDeviceIdentifier()
    {
        return PlayerPrefs.GetString("DeviceId", string.Empty);
    }

    public static void savePlatformName(string platformName)
    {
        PlayerPrefs.SetString("DeviceType", platformName);
        PlayerPrefs.Save();
    }

    public static string getPlatformName()
    {
        return PlayerPrefs.GetString("DeviceType", string.Empty);
    }



    /// <summary>
    /// The score is kept as text; callers parse it, and an unset score reads back as "" rather than
    /// "0".
    /// </summary>
    public static void saveScore(string score)
    {
        PlayerPrefs.SetString("Points", score);
        PlayerPrefs.Save();
    }

    public static string getScore()
    {
        return PlayerPrefs.GetString("Points", string.Empty);
    }

    public static void saveHammer(string hammer)
    {
        PlayerPrefs.SetString("Hammer", hammer);
        PlayerPrefs.Save();
    }

    public static string getHammer()
    {
        return PlayerPrefs.GetString("Hammer", string.Empty);
    }

    public static void saveUserId(string userId)
    {
        PlayerPrefs.SetString("UserId", userId);
        PlayerPrefs.Save();
    }

    public static string getUserId()
    {
        return PlayerPrefs.GetString("UserId", string.Empty);

    }

    public static void saveIsGuest(string isGuest)
    {
        PlayerPrefs.SetString("IsGuest", isGuest);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlike the sound and vibrate getters, this has no default, so an unset guest flag reads back
    /// as "".
    /// </summary>
    public static string getIsGuest()
    {
        return PlayerPrefs.GetString("IsGuest", string.Empty);
    }

    public static void saveCreateDate(string date)
    {
        PlayerPrefs.SetString("CreateDate", date);
        PlayerPrefs.Save();
    }

    public static string getCreateDate()
    {
        return PlayerPrefs.GetString("CreateDate", string.Empty);
    }

    public static void saveLevel(string level)
    {
        PlayerPrefs.SetString("Level", level);
        PlayerPrefs.Save();
    }

    public static string  getLevel()
    {
        return PlayerPrefs.GetString("Level", string.Empty);
    }






    public static void saveIsSound(string isSound)
    {
        PlayerPrefs.SetString("IsSound", isSound);
        PlayerPrefs.Save();
    }

    public static string getIsSound()
    {
        string sound = PlayerPrefs.GetString("IsSound", string.Empty);

        // IsNullOrEmpty also matches a stored "", so saving an empty string turns sound back on
        // the next time it is read.
        if (string.IsNullOrEmpty(sound))
            return "true";

        return sound;
    }

    public static void saveIsVibrate(string isVibrate)
    {
        PlayerPrefs.SetString("IsVibrate", isVibrate);
        PlayerPrefs.Save();
    }

    public static string getIsVibrate()
    {
        string vibrate = PlayerPrefs.GetString("IsVibrate", string.Empty);

        // Same fallback as the sound getter, so vibration counts as enabled until some other value
        // is saved.
        if (string.IsNullOrEmpty(vibrate))
            return "true";

        return vibrate;
    }









    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException if any of the twelve keys read below is
    /// missing; because every read happens before any write, a missing key leaves the stored prefs
    /// unchanged.
    /// </summary>
    public static void saveUserData(Dictionary<string,string> dicUserData)
    {
        

        string UserId = dicUserData["UserId"];
        string Name = dicUserData["Name"];
        string Points = dicUserData["Points"];
        string Pic = dicUserData["Pic"];
        string Hammer = dicUserData["Hammer"];
        string DeviceId = dicUserData["DeviceId"];
        string IsGuest = dicUserData["IsGuest"];
        string Email = dicUserData["Email"];
        string CreateDate = dicUserData["CreateDate"];
        string DeviceType = dicUserData["DeviceType"];
        string Level = dicUserData["Level"];
        string FacebookId = dicUserData["FacebookId"];

        // These eleven setters each call PlayerPrefs.Save, so storing one dictionary flushes to
        // disk eleven times.
        saveUserId(UserId);
        saveUserName(Name);
        saveScore(Points);
        saveUserProfilePicUrl(Pic);
        saveHammer(Hammer);
        saveUniqueDeviceIdentifier(DeviceId);
        saveIsGuest(IsGuest);
        saveUserEmail(Email);
        saveCreateDate(CreateDate);
        savePlatformName(DeviceType);
        saveLevel(Level);
    }

}
