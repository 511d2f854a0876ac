// Stand-in for Facebook.Unity.HideUnityDelegate (Facebook SDK for Unity): told when a Facebook dialog hides or shows the game.
namespace Facebook.Unity
{
	public delegate void HideUnityDelegate(bool isUnityShown);
}
