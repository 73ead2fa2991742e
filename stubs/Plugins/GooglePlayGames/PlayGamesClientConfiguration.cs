// Stand-in for the Google Play Games plug-in (GooglePlayGames.BasicApi.PlayGamesClientConfiguration): the
// client settings and their builder (no settings are used here).
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
