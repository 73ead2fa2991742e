/*
 * Wraps the Facebook Unity SDK in one scene component that is found or created on demand. It
 * initializes the SDK, logs the user in with read permissions, and then asks for publish_actions
 * if the token lacks it. Login completion is reported through a one-shot event. Scores are posted
 * to and read from the Graph API, and the read result is parsed into FacebookScoreData and handed
 * to a second one-shot event. UserId is static and is copied from the current access token in the
 * login callbacks.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class FacebookManager : MonoBehaviour
{

    static FacebookManager instance;
    /// <summary>
    /// Returns the cached component if there is one, otherwise searches the scene, and as a last
    /// resort creates a new GameObject carrying the component.
    /// </summary>
    internal static FacebookManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            instance = FindObjectOfType(typeof(FacebookManager)) as FacebookManager;

            if (instance == null)
            {
                var go = new GameObject("FacebookManager");
                instance = go.AddComponent<FacebookManager>();
            }

            return instance;
        }
    }

    
    public static string UserId { get; set; }
    private string FacebookLoginKey = "FacebookLoginKey";
    /// <summary>
    /// The stored flag is nonzero only after InitCallback has seen a successful init, so later runs
    /// initialize the SDK automatically at startup.
    /// </summary>
    void Awake () {
		int IsLogin = PlayerPrefs.GetInt(FacebookLoginKey, 0);
        if (IsLogin != 0)
        {
            Initialize();
        }
	}

    /// <summary>
    /// Handlers run at most once and are then cleared, so they must be subscribed again before each
    /// Initialize call. If init fails, or the SDK is already initialized, the handlers are cleared
    /// without being invoked.
    /// </summary>
    public event Action OnLoginFaceBook;
    public void Initialize()
    {
        
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
            OnLoginFaceBook = null;
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // The flag is saved before any login attempt, so it stays set even if the user later
            // cancels login.
            PlayerPrefs.SetInt(FacebookLoginKey, 1);
            PlayerPrefs.Save();
            // Signal an app activation App Event
            FB.ActivateApp();
            var perms = new List<string>() { "public_profile", "email", "user_friends"};
            var gettingPerms = new List<string>() { "publish_actions" };

            // A logged-out user goes through the read-permission login, which continues in
            // AuthCallback1. A logged-in user gets the same token check here directly.
            if (!FB.IsLoggedIn)
            {
               
                FB.LogInWithReadPermissions(perms, AuthCallback1);
            }
            else
            {
                AccessToken accessToken = AccessToken.CurrentAccessToken;
                if (accessToken != null)
                {
                    UserId = accessToken.UserId;
                    bool isHasPermission = false;
                    // If publish_actions is missing, a publish login is started and its result
                    // goes to AuthCallback. The event below still fires immediately, before that
                    // request finishes.
                    foreach (string permission in accessToken.Permissions)
                    {
                        if("publish_actions" == permission)
                        {
                            isHasPermission = true;
                        }
                    }
                    if(!isHasPermission)
                    {
                        var getPerms = new List<string>() { "publish_actions" };
                        FB.LogInWithPublishPermissions(getPerms, AuthCallback);
                    }
                    else
                    {
                        Debug.Log("There is action permiison");
                    }
                    if(OnLoginFaceBook != null)
                    {
                        OnLoginFaceBook();
                        OnLoginFaceBook = null;
                    }
                }
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
            OnLoginFaceBook = null;
        }
    }

    /// <summary>
    /// This uses ordinary string equality against the static UserId, so a null id matches while no
    /// user has been recorded.
    /// </summary>
    public bool IsMe(string id)
    {
        if (UserId == id)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The SDK calls this when its UI covers or uncovers the game. A timeScale of 0 stops
    /// time-scaled updates until the value is set back to 1.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// The login result argument is ignored. Success is judged by FB.IsLoggedIn, and the method
    /// then only records UserId and logs the granted permissions.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken accessToken = AccessToken.CurrentAccessToken;
            if (accessToken != null)
            {
                Debug.Log(accessToken.UserId);
                UserId = accessToken.UserId;
                
                foreach (string perm in accessToken.Permissions)
                {
                    Debug.Log(perm);
                }
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// FB.IsLoggedIn is not checked here; only a non-null token is required. When the token is
    /// null, OnLoginFaceBook keeps its handlers and is not invoked.
    /// </summary>
    private void AuthCallback1(ILoginResult result)
    {
        AccessToken accessToken = AccessToken.CurrentAccessToken;
        if (accessToken != null)
        {
            UserId = accessToken.UserId;
            bool hasPermission = false;
            foreach (string permission in accessToken.Permissions)
            {
                if ("publish_actions" == permission)
                {
                    hasPermission = true;
                }
            }
            if (!hasPermission)
            {
                List<string> getPerms = new List<string>() { "publish_actions" };
                FB.LogInWithPublishPermissions(getPerms, AuthCallback);
            }
            else
            {
                Debug.Log("There is action permiison");
            }
            if (OnLoginFaceBook != null)
            {
                OnLoginFaceBook();
                OnLoginFaceBook = null;
            }
        }
        else
        {
            Debug.Log("aToken is null");
        }
    }
    private void UserCallBack(IGraphResult result)
    {
        Debug.Log(result.RawResult);
    }
    void TestMet(IShareResult result)
    {
        Debug.Log(result.ToString());
    }

    /// <summary>
    /// The score is sent as a string form field; for example, 1200 becomes "score"="1200". The
    /// response is only logged.
    /// </summary>
    public void SetScore(int score = 0)
    {
        Dictionary<string, string> dicScore = new Dictionary<string, string>();
        dicScore["score"] = score.ToString();
        FB.API("/me/scores", HttpMethod.POST, TestSendScore1, dicScore);
    }
    public event Action<FacebookScoreData> OnLoadedLeaderboardItems;
    public void GetScore()
    {
        // Asks for up to 500 app score entries, each with its score and user fields.
        FB.API("/app/scores?fields=score,user.limit(500)", HttpMethod.GET, ScoresCallBack,null);
    }

    private void TestSendScore1(IGraphResult result)
    {
        Debug.Log(result.ToString());
    }


    private void ScoresCallBack(IGraphResult result)
    {
        // RawResult is parsed into the classes below. Handlers run once and are then cleared.
        FacebookScoreData fScore = JsonConvert.DeserializeObject<FacebookScoreData>(result.RawResult);
        if(OnLoadedLeaderboardItems != null)
        {
            OnLoadedLeaderboardItems(fScore);
            OnLoadedLeaderboardItems = null;
        }
    }
    private void Test(IGraphResult result)
    {
        Debug.Log(result.ToString());
    }

    private void TestSendScore(IGraphResult result)
    {
        Debug.Log(result.ToString());
    }

    public void SharePost()
    {
        // The shared link carries the app id in its path and the current UserId as the
        // challenge_brag query value.
        FB.FeedShare("Heyyy", new Uri("http://apps.facebook.com/" + FB.AppId + "/?challenge_brag=" + UserId), "Check", "TTTT", "eeee", null, "Test", TestMet);
    }
}

/// <summary>
/// Mirrors the JSON shape {"data":[{"score":...,"user":{"name":...,"id":...}}]}. The score value is
/// kept as a string.
/// </summary>
public class FacebookScoreData
{
    public List<FacebookScoreItem> data { get; set; }
}
public class FacebookScoreItem
{
    public string score { get; set; }
    public ScoreItemData user { get; set; }
}
public class ScoreItemData
{
    public string name { get; set; }
    public string id { get; set; }
}
