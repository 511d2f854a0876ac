// Stand-in for UnityEngine.WaitForFixedUpdate (Unity engine API): a coroutine yielding it resumes on the next frame.
namespace UnityEngine
{
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
