// Stand-in for UnityEngine.SendMessageOptions (Unity engine API): whether SendMessage logs an error when nothing receives it.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
