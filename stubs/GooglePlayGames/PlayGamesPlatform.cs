// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin for Unity): the social
// platform behind UnityEngine.Social. There is no Play Games service here: a sign-in reports not
// signed in, so achievements are neither reported nor shown.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform s_instance;

		private readonly PlayGamesLocalUser m_local_user;

		private PlayGamesPlatform()
		{
			this.m_local_user = new PlayGamesLocalUser(this);
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new PlayGamesPlatform();
				}
				return s_instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Console.WriteLine("[PlayGames] Activate");
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return this.m_local_user; }
		}

		public void Authenticate(ILocalUser user, Action<bool> callback)
		{
			SignInStatus status = SignInStatus.Canceled;
			Console.WriteLine("[PlayGames] Authenticate: " + status);
			this.m_local_user.authenticated = status == SignInStatus.Success;
			if (callback != null)
			{
				callback(this.m_local_user.authenticated);
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[PlayGames] ReportProgress " + achievementID + " " + progress + ": not signed in");
			if (callback != null)
			{
				callback(false);
			}
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("[PlayGames] ShowAchievementsUI: not signed in");
		}

		public void SignOut()
		{
			this.m_local_user.authenticated = false;
			Console.WriteLine("[PlayGames] SignOut");
		}
	}
}
