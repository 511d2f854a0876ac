// Stand-in for UnityEngine.SocialPlatforms.ILocalUser (Unity engine API): the signed-in player.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}
