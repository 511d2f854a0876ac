// Stand-in for UnityEngine.Component (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class Component : Object
	{
	}
}
