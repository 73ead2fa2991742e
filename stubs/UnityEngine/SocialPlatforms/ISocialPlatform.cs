// Stand-in for Unity's UnityEngine.SocialPlatforms.ISocialPlatform: the back end behind UnityEngine.Social
// (only the members the game reaches through Social).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowLeaderboardUI();
    }
}
