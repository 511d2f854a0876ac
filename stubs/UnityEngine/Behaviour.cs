// Stand-in for UnityEngine.Behaviour (Unity engine API): plain object tree, nothing is drawn.
namespace UnityEngine
{
	public class Behaviour : Component
	{
	}
}
