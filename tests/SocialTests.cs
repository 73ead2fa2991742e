/*
 * Checks Facebook sign-in, rankings and posting, the Google Play leaderboard, push registration
 * and texture downloads, reading the log, the static FB and AccessToken state, and fields fetched
 * through Get. mConnect is the shared route to the connect button. Rows turns the ranking rows
 * into one sorted string, and Download runs frames until an asynchronous texture callback arrives.
 * Persistence is checked by reopening a HostSession on the first session's DataPath.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>Facebook login, rankings and post, the Google Play leaderboard, push, downloaded textures.</summary>
public class SocialTests
{
    /// <summary>
    /// Opens settings, runs five frames, then presses Facebook connect; every test that needs a
    /// signed-in player starts with this.
    /// </summary>
    private static readonly string[] mConnect = { "call MenuButtonEvents.ButtonSettings", "frames 5", "call MenuButtonEvents.ButtonSettingsFBConnect" };

    [Fact]
    public void FacebookConnectSignsInAndTheSavedFlagSignsInAtTheNextStart()
    {
        string dataPath;
        using (var s = new HostSession())
        {
            dataPath = s.DataPath;
            // Each session begins with FB uninitialised, so the connect path itself has to
            // initialise and sign in.
            Assert.False(FB.IsInitialized);
            s.Run(mConnect);
            // The requested permissions in order, including publish_actions, which the post needs.
            Assert.Equal(new[] { "public_profile", "email", "user_friends", "publish_actions" }, AccessToken.CurrentAccessToken.Permissions);
            Assert.Equal(AccessToken.CurrentAccessToken.UserId, s.Get("FacebookManager.UserId"));
            Assert.Equal("Connected", s.Get("PanelSettings.FBText.text"));
            s.AssertNoExceptions();
        }
        using (var s = new HostSession(dataPath))
        {
            // The flag saved by the first run signs the player in at the next start without
            // pressing connect.
            Assert.True(FB.IsLoggedIn);
            Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
            Assert.Equal(AccessToken.CurrentAccessToken.UserId, s.Get("FacebookManager.UserId"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void RankingsSignInFirstThenListTheScoresOrderedWithThePlayersRowMarked()
    {
        using (var s = new HostSession())
        {
            // Friend scores are registered before the ranking opens; the ranking button signs in
            // first when the player is not signed in.
            FB.AddFriendScore("2001", "Ann", 900);
            FB.AddFriendScore("2002", "Bob", 300);
            s.Run("call MenuButtonEvents.ButtonFBRanking", "frames 3");
            Assert.True(FB.IsLoggedIn);
            Assert.Equal("1", s.Get("PanelRankings.CanvasGroup.alpha"));
            Assert.Equal("1 Ann 900, 2 Bob 300", Rows());
            // After a high score of 500 and a lobby reload, the player's row is placed by score
            // between the friends and marked.
            s.Run("call WebConnection.SetTimeAttackHighScore 500", "call SceneManager.LoadScene scnLobby", "frames 5",
                "call MenuButtonEvents.ButtonFBRanking", "frames 3");
            Assert.Equal("1 Ann 900, 2 Local Player 500 (me), 3 Bob 300", Rows());
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void TimeAttackHighScoreGoesToGooglePlayAndToFacebookWhenSignedIn()
    {
        using (var s = new HostSession())
        {
            s.Run("call WebConnection.SetTimeAttackHighScore 700");
            // Before sign-in no Facebook result is logged, so the score goes only to the
            // leaderboard.
            Assert.DoesNotContain(s.Log, l => l.StartsWith("Facebook result"));
            s.Run(mConnect);
            // Escape and two frames leave the settings screen before the leaderboard button is
            // called.
            s.Run("call WebConnection.SetTimeAttackHighScore 1234", "key Escape", "frames 2", "call MenuButtonEvents.ButtonLeaderboard");
            // Run returns the called method's result as a string.
            Assert.Equal("1234", s.Run("call WebConnection.GetTimeAttackHighScore"));
            Assert.Contains("Facebook result: Error=, Cancelled=False, RawResult={\"success\":true}", s.Log);
            Assert.Contains("Leaderboard GOOGLE_LEADERBOARD_ID: LocalPlayer 1234", s.Log);
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void ChallengePostLinksThePlayersId()
    {
        using (var s = new HostSession())
        {
            s.Run(mConnect);
            s.Run("call FacebookManager.SharePost");
            // The link must end with the player's id followed by a space, so a longer id would not
            // match.
            Assert.Contains(s.Log, l => l.Contains("link=http://apps.facebook.com/local-app/?challenge_brag=" + AccessToken.CurrentAccessToken.UserId + " "));
            Assert.Contains(s.Log, l => l.EndsWith("RawResult={\"posted\":true}"));
            s.AssertNoExceptions();
        }
    }

    [Fact]
    public void PushRegistersAtTheFirstStartOnly()
    {
        using (var s = new HostSession())
        {
            s.Run("call SceneManager.LoadScene scnLobby", "frames 5");
            // Exactly one push line is logged, because the lobby reload must not register the
            // device again.
            Assert.Equal(new[] { "Push: registered app ONESIGNAL_APP_ID as device " + Push.PushService.DeviceId },
                s.Log.Where(l => l.StartsWith("Push:")));
        }
    }

    [Fact]
    public void DownloadedTextureIsCachedOnDiskAndInMemoryAndAFailedOneFallsBackToTheResource()
    {
        string dataPath, url;
        // An empty TestAvatar.png in Resources serves as the fallback texture; it is deleted in
        // finally.
        string resource = Path.Combine(AppContext.BaseDirectory, "Resources", "TestAvatar.png");
        File.WriteAllBytes(resource, new byte[0]);
        try
        {
            // Serves /avatar.png (three bytes); anything else is not found.
            using (var server = HostSession.Serve(path => path == "/avatar.png" ? new byte[] { 1, 2, 3 } : null, out url))
            {
                url += "/avatar.png";
                using (var s = new HostSession())
                {
                    dataPath = s.DataPath;
                    var web = s.Find<WebConnection>();
                    Texture2D first = Download(web, url), again = null;
                    // The cache key is the MD5 hash of the URL: the bytes are kept in <hash>.dat
                    // under DataPath, and PlayerPrefs stores "1" under the hash.
                    string hash = web.CalculateMD5Hash(url);
                    Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dataPath, hash + ".dat")));
                    Assert.Equal("1", PlayerPrefs.GetString(hash));
                    // No frames run before the assert, so the repeat request must answer at once
                    // from memory with the same Texture2D object.
                    web.DownloadTexture(url, t => again = t, true, "TestAvatar");
                    Assert.Same(first, again);
                    // A path the server does not serve falls back to the resource named
                    // TestAvatar.
                    Assert.Equal("TestAvatar", Download(web, url.Replace("avatar", "missing")).name);
                    s.AssertNoExceptions();
                }
            }
            using (var s = new HostSession(dataPath))
            {
                // The server is gone by now, so the texture comes from the disk cache, whose name
                // starts with "file:".
                Assert.StartsWith("file:", Download(s.Find<WebConnection>(), url).name);
            }
        }
        finally
        {
            File.Delete(resource);
        }
    }

    private static string Rows()
    {
        // The background colour that marks the player's own row.
        var marked = new Color(0.6f, 0.86f, 0.4f, 1f);
        // Sorting by the rank text keeps the result independent of the order FindAll returns.
        return string.Join(", ", EngineHost.FindAll(typeof(RankingElement)).Cast<RankingElement>().OrderBy(r => int.Parse(r.Order.text))
            .Select(r => r.Order.text + " " + r.Name.text + " " + r.Score.text + (r.BackgroundImage.color.Equals(marked) ? " (me)" : "")));
    }

    private static Texture2D Download(WebConnection web, string url)
    {
        Texture2D texture = null;
        bool done = false;
        web.DownloadTexture(url, t => { texture = t; done = true; }, true, "TestAvatar");
        // Waits up to 200 frames with 10 ms sleeps, about two seconds, and the assert fails the
        // test if the callback never runs.
        for (int i = 0; i < 200 && !done; i++)
        {
            EngineHost.Frame();
            Thread.Sleep(10);
        }
        Assert.True(done);
        return texture;
    }



}
