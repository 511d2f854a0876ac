/*
 * Signs in to Google Play Games and reports achievements, keeping sign-in state in a static flag
 * mirrored to PlayerPrefs. Achievements set while signed out are queued in a semicolon-separated
 * PlayerPrefs string. They are reported after the next successful sign-in.
 */
using UnityEngine;
using System;
using GooglePlayGames;

public class GooglePlayGameServiceUtil : MonoBehaviour
{
    public static void SignIn(Action callback = null)
    {
        if (m_signin == false)
        {
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) => {
                if (success) {
                    m_signin = true;
                    string key = PlayerPrefs.GetString("GPGS_Achievement", String.Empty);

                    // Replays each queued id, skipping the empty piece left by the trailing ';'.
                    foreach (string achieve in key.Split(';')) {
                        if (!String.IsNullOrEmpty(achieve)) {
                            SetAchiveMent(achieve);
                        }
                    }
                    PlayerPrefs.SetInt("GPGS_SingnedIn", 1);

                    if (callback != null) {
                        callback();
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("GPGS_SingnedIn", 0);
                    m_signin = false;
                }
            });
        }
    }

    public static void SignOut()
    {
        if (m_signin == true)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            PlayerPrefs.SetInt("GPGS_SingnedIn", 0);
            m_signin = false;
        }
    }

    public static void SetAchiveMent(string id)
    {
        if (m_signin == true)
        {
            // Reports 100 percent, which completes the achievement.
            Social.ReportProgress(id, 100.0, null);
        }else{
            string keys = PlayerPrefs.GetString("GPGS_Achievement", String.Empty);

            // An id that is already queued is not added again. New ids are appended with a
            // trailing ';', so "a;" becomes "a;b;".
            foreach (string key in keys.Split(';'))
            {
                if (key == id)
                {
                    return;
                }
            }
            keys += id + ";";
            PlayerPrefs.SetString("GPGS_Achievement", keys);
        }
    }

    public static void ShowAchievements()
    {
        if (m_signin == true)
        {
            Social.ShowAchievementsUI();
        }
    }

    public static bool IsSignIn()
    {
        // A flag still set while the local user has no name is treated as signed out and cleared.
        if (m_signin && string.IsNullOrEmpty(Social.localUser.userName))
        {
            PlayerPrefs.SetInt("GPGS_SingnedIn", 0);
            m_signin = false;
        }
        return m_signin;
    }
    
    private static bool m_signin = false;

}
