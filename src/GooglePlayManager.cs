/*
 * Sets up Google Play Games with a default client configuration and makes it the active Social
 * platform with debug logging on. It then signs in the local user and logs the result.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayManager :FootballBehaviour 
{
	public void Initialize()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

		PlayGamesPlatform.InitializeInstance(config);
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();

	
		Social.localUser.Authenticate((bool success) => {
			Debug.Log("Login : " + success);
		});

	}
}
