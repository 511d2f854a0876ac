// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine API): a renderer of a skinned mesh;
// nothing is drawn.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
