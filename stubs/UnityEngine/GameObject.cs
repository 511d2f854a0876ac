// Stand-in for UnityEngine.GameObject (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class GameObject : Object
	{
	}
}
