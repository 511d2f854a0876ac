// Stand-in for UnityEngine.GUILayoutOption (Unity engine API): a layout size option.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly string type;
		internal readonly float value;

		internal GUILayoutOption(string type, float value)
		{
			this.type = type;
			this.value = value;
		}
	}
}
