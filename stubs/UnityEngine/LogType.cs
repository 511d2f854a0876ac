// Stand-in for UnityEngine.LogType (Unity engine API): the kind of a logged message.
namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
