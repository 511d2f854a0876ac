/*
 * Google Play Games implementation of IPlatform: Init activates the platform once and reports
 * OnInit at once, Login authenticates the local user, and Logout signs out when authenticated.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class OpenID_Google : IPlatform
{
    public bool initialize { get; set; }
    public string token { get; set; }

    public void Init(params object[] objs)
    {
        if (initialize == true)
        {   // 이미 Init 되어있으면 리턴.
            return;
        }
        initialize = true;
        PlayGamesPlatform.Activate();
        GoOpenID.Instance.SendMessage("OnInit");
    }

    public void Login(params object[] objs)
    {
        Action<bool> login_callback = (success) =>
        {
            GoOpenID.Instance.SendMessage("OnLogin", success);
        };

        // If the user is already authenticated no OnLogin is sent; otherwise it carries
        // Authenticate's success flag as a bool.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate(login_callback);
        }
    }

    public void Logout(params object[] objs)
    {
        if (Social.localUser.authenticated == true)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
        }
        GoOpenID.Instance.SendMessage("OnLogout");
    }
}
