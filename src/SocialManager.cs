/*
 * Sets up Google Play Games with a default configuration and debug logging, then activates it so
 * Social calls go through it, and authenticates the local user. Initialize always takes this path,
 * and the login callback only logs whether it succeeded.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    public void Initialize()
    {

        GoogleInitialize();
      
    }

    void GoogleInitialize()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        Login();

    }
    void IOSInitialize()
    {
        Login();
    }


    void Login()
    {
      
        Social.localUser.Authenticate((bool success) => {
            Debug.Log("Login : " + success);

        });

    }

    private static Action<bool> tn;

}
