// Stand-in for UnityEngine.AnimationClip (Unity engine API): a named clip of a given length in seconds;
// nothing is animated.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
