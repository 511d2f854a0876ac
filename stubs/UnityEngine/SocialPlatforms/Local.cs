// Stand-in for UnityEngine.SocialPlatforms.Local (Unity engine API): the default platform with no
// game service behind it; the local user never gets signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }

		public bool authenticated { get { return false; } }

		public string userName { get { return ""; } }

		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("[Social] Authenticate: no game service here, not signed in");
			if (callback != null) callback(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("[Social] ReportProgress " + achievementID + " " + progress + ": not signed in");
			if (callback != null) callback(false);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("[Social] ShowAchievementsUI: not signed in");
		}
	}
}
