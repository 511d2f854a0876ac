// Stand-in for UnityEngine.Font (Unity engine API): a font asset; nothing is drawn.
namespace UnityEngine
{
	public class Font : Object
	{
	}
}
