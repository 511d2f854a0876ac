// Stand-in for UnityEngine.Object (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class Object
	{
	}
}
