// Stand-in for UnityEngine.Shader (Unity engine API): a shader asset; nothing is drawn.
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}
