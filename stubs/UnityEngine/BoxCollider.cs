// Stand-in for UnityEngine.BoxCollider (Unity engine API): keeps its box; there is no physics engine.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
