// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): Activate makes it
// UnityEngine.Social's platform; sign-in and leaderboards are kept locally by the engine stand-in's
// SocialPlatforms.Local.
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static bool DebugLogEnabled { get; set; }

        /// <summary>The client configuration changes nothing in this stand-in.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        /// <summary>
        /// Sets Social.Active to the platform (a new one unless it is already active) and returns it.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = Social.Active as PlayGamesPlatform;
            if (platform == null)
            {
                platform = new PlayGamesPlatform();
                Social.Active = platform;
            }
            if (DebugLogEnabled)
            {
                Debug.Log("PlayGamesPlatform activated");
            }
            return platform;
        }
    }
}
