// Stand-in for the Facebook SDK for Unity (Facebook.Unity; sign-in, not rebuilt). FB.Init succeeds at once.
// A log-in signs in the user that the settings FB_USER_ID, FB_USER_NAME and FB_USER_EMAIL name, and is
// cancelled when FB_USER_ID is not set. The Graph call "/me?fields=..." answers that user's fields.
// Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public enum ShareDialogMode { AUTOMATIC, NATIVE, WEB, FEED }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IAppInviteResult : IResult { }

    /// <summary>One answer of the SDK: an error, a cancel, or a dictionary in MiniJSON's shapes.</summary>
    sealed class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get { return ResultDictionary == null ? null : JsonConvert.SerializeObject(ResultDictionary); } }

        public override string ToString()
        {
            return "Error: " + Error + ", Cancelled: " + Cancelled + ", RawResult: " + RawResult;
        }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId) { UserId = userId; }
    }

    public sealed class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// onHideUnity and authResponse are ignored here. The SDK calls onHideUnity when its
        /// dialogs hide or show the game, which never happens in this stub.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>
        /// Empty here, unlike the SDK, which logs an app activation event with Facebook.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// The permissions asked for are ignored. A successful log-in gives a result with no
        /// ResultDictionary, so RawResult is null, unlike the SDK, whose login result carries the
        /// access token's fields.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string userId = Environment.GetEnvironmentVariable("FB_USER_ID");
            var result = new Result();
            if (string.IsNullOrEmpty(userId)) result.Cancelled = true;
            else AccessToken.CurrentAccessToken = new AccessToken(userId);
            if (callback != null) callback(result);
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>Answers "/me?fields=a,b" with the signed-in user's fields of those names.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // formData is ignored, and any path but /me or any method but GET gets an error. The
            // SDK instead sends the request to the Graph API.
            var result = new Result();
            string[] parts = query.Split('?');
            if (!IsLoggedIn) result.Error = "An active access token must be used to query information about the current user.";
            else if (parts[0] != "/me" || method != HttpMethod.GET) result.Error = "Unsupported request: " + method + " " + query;
            else
            {
                Dictionary<string, object> user = Me();
                string fields = parts.Length > 1 ? parts[1].Split('&').FirstOrDefault(p => p.StartsWith("fields=")) : null;
                IEnumerable<string> names = fields == null ? new[] { "id", "name" } : fields.Substring("fields=".Length).Split(',');
                result.ResultDictionary = names.Where(user.ContainsKey).ToDictionary(n => n, n => user[n]);
            }
            if (callback != null) callback(result);
        }

        /// <summary>The signed-in user as the Graph API gives them; first and last name split from FB_USER_NAME.</summary>
        static Dictionary<string, object> Me()
        {
            string name = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "";
            int space = name.IndexOf(' ');
            var user = new Dictionary<string, object>
            {
                { "id", AccessToken.CurrentAccessToken.UserId },
                { "name", name },
                { "first_name", space < 0 ? name : name.Substring(0, space) },
                { "last_name", space < 0 ? "" : name.Substring(space + 1) },
            };
            string email = Environment.GetEnvironmentVariable("FB_USER_EMAIL");
            if (!string.IsNullOrEmpty(email)) user["email"] = email;
            return user;
        }

        public sealed class Mobile
        {
            public static ShareDialogMode ShareDialogMode { get; set; }

            /// <summary>App Invites were withdrawn by Facebook; the call answers with that error.</summary>
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                if (callback != null) callback(new Result { Error = "App Invites are no longer available." });
            }
        }
    }

    public static class Utilities
    {
        public static T GetValueOrDefault<T>(this IDictionary<string, object> dictionary, string key, bool logWarning = true)
        {
            if (dictionary.TryGetValue(key, out object value) && value is T typed) return typed;
            if (logWarning) Debug.LogWarning("Did not find expected value '" + key + "' in dictionary");
            return default(T);
        }
    }
}
