// Stand-in for UnityEngine.MonoBehaviour (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
