// Stand-in for UnityEngine.MeshRenderer (Unity engine API): a renderer of a mesh; nothing is drawn.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
