// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): a local sign-in with no network. One local user
// gets the asked permissions; FB.API keeps the scores posted to "/me/scores" and answers GET ".../scores" in
// the Graph API's JSON form ({"data":[{"score":N,"user":{"name":..,"id":..}}]}, highest first).
// State lives in memory for the process; ResetLocal() starts clean; AddFriendScore (tests) adds friends' scores.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        #region Fields

        private const string LocalUserId = "100000000000001";
        private const string LocalUserName = "Local Player";

        private static readonly Dictionary<string, int> mScores = new Dictionary<string, int>();
        private static readonly Dictionary<string, string> mFriendNames = new Dictionary<string, string>();

        #endregion

        public static string AppId
        {
            get { return "local-app"; }
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Marks the SDK initialised and calls back. onHideUnity is never called: no Facebook UI covers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Logs the app-activation event (nothing to send here).
        /// </summary>
        public static void ActivateApp()
        {
            RequireInit();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        /// <summary>
        /// POST ".../scores" with formData["score"] keeps the signed-in user's score (needs publish_actions);
        /// GET ".../scores" lists the kept scores. Other queries answer a Graph error.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            RequireInit();
            string path = query.Split('?')[0].Trim('/');
            LocalResult result;
            if (!path.EndsWith("scores"))
            {
                result = GraphError("Unknown path components: /" + path, 2500);
            }
            else if (method == HttpMethod.GET)
            {
                var data = mScores.OrderByDescending(s => s.Value)
                    .Select(s => new { score = s.Value, user = new { name = mFriendNames.GetValueOrDefault(s.Key, LocalUserName), id = s.Key } });
                result = new LocalResult(JsonSerializer.Serialize(new { data }));
            }
            else if (!IsLoggedIn)
            {
                result = GraphError("An active access token must be used to query information about the current user.", 2500);
            }
            else if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                result = GraphError("(#200) Requires extended permission: publish_actions", 200);
            }
            else if (formData == null || !formData.TryGetValue("score", out string scoreText) || !int.TryParse(scoreText, out int score))
            {
                result = GraphError("(#100) The parameter score is required", 100);
            }
            else
            {
                mScores[AccessToken.CurrentAccessToken.UserId] = score;
                result = new LocalResult("{\"success\":true}");
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Prints the post and calls back done (not cancelled, no error).
        /// </summary>
        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            RequireInit();
            Debug.Log("FB.FeedShare: to=" + toId + " link=" + link + " name=" + linkName + " caption=" + linkCaption + " description=" + linkDescription);
            if (callback != null)
            {
                callback(new LocalResult("{\"posted\":true}"));
            }
        }

        /// <summary>
        /// For tests: forgets initialisation, the signed-in user and the kept scores.
        /// </summary>
        public static void ResetLocal()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
            mScores.Clear();
            mFriendNames.Clear();
        }

        /// <summary>
        /// For tests: keeps a friend's score, listed with the local user's.
        /// </summary>
        public static void AddFriendScore(string userId, string name, int score)
        {
            mScores[userId] = score;
            mFriendNames[userId] = name;
        }

        #region Helpers

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            RequireInit();
            if (AccessToken.CurrentAccessToken == null)
            {
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId);
            }
            AccessToken token = AccessToken.CurrentAccessToken;
            foreach (string permission in permissions ?? Enumerable.Empty<string>())
            {
                if (!token.mPermissions.Contains(permission))
                {
                    token.mPermissions.Add(permission);
                }
            }
            string raw = JsonSerializer.Serialize(new { user_id = token.UserId, granted_permissions = token.mPermissions });
            if (callback != null)
            {
                callback(new LocalResult(raw));
            }
        }

        private static LocalResult GraphError(string message, int code)
        {
            string raw = JsonSerializer.Serialize(new { error = new { message, type = "OAuthException", code } });
            return new LocalResult(raw, message);
        }

        private static void RequireInit()
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
            }
        }

        #endregion
    }
}
