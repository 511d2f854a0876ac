/*
 * Wraps the Facebook SDK behind IPlatform: Init runs FB.Init once, Login requests read
 * permissions, and Logout signs out. Each outcome is reported by calling GoOpenID's OnInit,
 * OnLogin or OnLogout by name through Unity's SendMessage, which forwards it to the callbacks
 * registered with SetCallback.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public class OpenID_FaceBook : IPlatform
{
    public bool initialize
    {
        get
        {
            return FB.IsInitialized;
        }
        set
        {
            return;
        }
    }

    public string token { get; set; }

    public void Init(params object [] objs)
    {
        if (initialize == true)
        {   // 이미 Init 되어있으면 리턴.
            return;
        }
        FB.Init(OnInitComplete, OnHideUnity);
    }

    public void Login(params object[] objs)
    {
        // Login does nothing without a permission argument or before FB.Init completes, so the
        // init callback is the earliest point it works.
        if (objs.Length <= 0 || initialize == false)
        {
            return;
        }

        //facebook permission description page
        //https://developers.facebook.com/docs/facebook-login/permissions/v2.0#userfriends
        string permission = objs[0] as string;
        var perms = new List<string>() { permission };
        FB.LogInWithReadPermissions(perms, LoginCallback);
    }

    public void Logout(params object[] objs)
    {
        FB.LogOut();
        GoOpenID.Instance.SendMessage("OnLogout");
    }

    #region Facebook Callback Functions

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    private void OnInitComplete()
    {
        this.initialize = true;
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
        GoOpenID.Instance.SendMessage("OnInit");
    }

    private void LoginCallback(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        }
        else if (FB.IsLoggedIn == false)
        {
            Debug.Log("Login cancelled by Player");
        }
        else
        {
            // On success the current access token is stored as JSON, which GoOpenID.Token returns.
            this.token = AccessToken.CurrentAccessToken.ToJson();
            Debug.Log("Login was successful!");
        }
        // OnLogin is sent for errors, cancels and successes alike, so receivers must inspect the
        // result themselves.
        GoOpenID.Instance.SendMessage("OnLogin", result);
    }

    #endregion
}
