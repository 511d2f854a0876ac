// Stand-in for GooglePlayGames.PlayGamesLocalUser (Google Play Games plugin for Unity): the player
// of this device as Social.localUser; nobody is signed in here, so the name stays empty.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		private readonly PlayGamesPlatform m_platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			this.m_platform = platform;
		}

		public bool authenticated { get; internal set; }

		public string userName
		{
			get { return string.Empty; }
		}

		public void Authenticate(Action<bool> callback)
		{
			this.m_platform.Authenticate(this, callback);
		}
	}
}
