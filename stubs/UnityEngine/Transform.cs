// Stand-in for UnityEngine.Transform (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class Transform : Component
	{
	}
}
