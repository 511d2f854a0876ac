// Stand-in for UnityEngine.AndroidJavaClass (Unity engine API): there is no Java VM here, so calls
// only log and return default values.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
