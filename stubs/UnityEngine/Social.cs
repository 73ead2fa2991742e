// Stand-in for Unity's UnityEngine.Social: the entry point to the active social platform (by default an
// in-memory SocialPlatforms.Local; the Play Games stand-in may set another through Active).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform mActive;

        public static ISocialPlatform Active
        {
            get
            {
                if (mActive == null)
                {
                    mActive = new Local();
                }
                return mActive;
            }
            set { mActive = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}
