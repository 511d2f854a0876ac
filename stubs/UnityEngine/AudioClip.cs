// Stand-in for UnityEngine.AudioClip (Unity engine API): a named sound of a given length in seconds;
// no sound is played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
