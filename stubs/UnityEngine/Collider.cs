// Stand-in for UnityEngine.Collider (Unity engine API): keeps its enabled flag; there is no physics engine.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
