// Stand-in for Unity's UnityEngine.SocialPlatforms.Local: a social platform kept in memory, used as the
// Google Play back end. Authenticate signs one local player in; ReportScore keeps the best score per
// leaderboard id; ShowLeaderboardUI prints the kept scores through Debug.Log.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string userName
            {
                get { return "LocalPlayer"; }
            }

            public string id
            {
                get { return "local-player"; }
            }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                if (callback != null)
                {
                    callback(true);
                }
            }
        }

        private readonly LocalUser mLocalUser = new LocalUser();
        private readonly Dictionary<string, long> mScores = new Dictionary<string, long>();

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        /// <summary>Keeps the score when it beats the one kept for board; fails while no one is signed in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = mLocalUser.authenticated;
            if (success)
            {
                long best;
                if (!mScores.TryGetValue(board ?? "", out best) || score > best)
                {
                    mScores[board ?? ""] = score;
                }
            }
            if (callback != null)
            {
                callback(success);
            }
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards (" + mScores.Count + ")");
            foreach (KeyValuePair<string, long> entry in mScores)
            {
                Debug.Log("Leaderboard " + entry.Key + ": " + mLocalUser.userName + " " + entry.Value);
            }
        }
    }
}
