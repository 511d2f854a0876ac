// Stand-in for UnityEngine.YieldInstruction (Unity engine API): base of what a coroutine may yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
