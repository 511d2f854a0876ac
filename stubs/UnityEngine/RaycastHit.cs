// Stand-in for UnityEngine.RaycastHit (Unity engine API): what a ray hit (no physics engine: never filled).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}
}
