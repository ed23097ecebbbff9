/*
 * Wraps the Prime31 Google Play Game Services calls behind a lazily created singleton. Its
 * constructor subscribes once to the authentication success event and relays it through
 * onAuthenticated, while the other methods sign in, report achievements and show the achievements
 * screen.
 */
using Prime31;
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameService
{
    public Action<GameService> onAuthenticated;

    private GameService()
    {
        // The subscription is made in the constructor, which runs once, when the singleton
        // instance is first created.
        GPGManager.authenticationSucceededEvent += (s) =>
        {
            if (onAuthenticated != null)
            {
                onAuthenticated(this);
            }
        };
    }

    static GameService instance;
    public static GameService Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new GameService();
            }

            return instance;
        }
    }

    public bool IsAuthenticated
    {
        get
        {
            return PlayGameServices.isSignedIn();
        }
    }

    public void Authenticate()
    {
        PlayGameServices.authenticate();
		Debug.Log("GPGS authenticate");
    }

    public void ReportAchievements(List<Achievement> achievements)
    {
        // When the player is not signed in, the achievements are not sent.
        if (IsAuthenticated)
        {
            foreach (var item in achievements)
            {
                PlayGameServices.unlockAchievement(item.gpgsID, true);
            }
        }
    }

    public void GoToAchievements()
    {
        PlayGameServices.showAchievements();
    }
}
