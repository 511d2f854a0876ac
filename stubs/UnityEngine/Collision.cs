// Stand-in for UnityEngine.Collision (Unity engine API): a contact report; there is no physics engine,
// so none is ever sent.
namespace UnityEngine
{
	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}
}
