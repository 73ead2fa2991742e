// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): Activate makes it
// UnityEngine.Social's platform; sign-in and leaderboards are kept locally by the engine stand-in's
// SocialPlatforms.Local.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesClientConfiguration mConfiguration;
        private readonly Local mBackEnd = new Local();

        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            mConfiguration = configuration;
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

        public ILocalUser localUser
        {
            get { return mBackEnd.localUser; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            mBackEnd.ReportScore(score, board, callback);
        }

        public void ShowLeaderboardUI()
        {
            mBackEnd.ShowLeaderboardUI();
        }
    }
}
