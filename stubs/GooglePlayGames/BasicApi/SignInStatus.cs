// Stand-in for GooglePlayGames.BasicApi.SignInStatus (Google Play Games plugin for Unity): how a sign-in ended.
namespace GooglePlayGames.BasicApi
{
	public enum SignInStatus
	{
		Success,
		InternalError,
		Canceled,
	}
}
