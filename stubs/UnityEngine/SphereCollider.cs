// Stand-in for UnityEngine.SphereCollider (Unity engine API): keeps its sphere; there is no physics engine.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}
}
