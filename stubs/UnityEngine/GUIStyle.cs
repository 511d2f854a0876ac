// Stand-in for UnityEngine.GUIStyle (Unity engine API): a named GUI style; nothing is drawn.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public float fixedWidth;

		public GUIStyle()
		{
		}

		public GUIStyle(string name)
		{
			this.name = name;
		}

		// A style name converts to the current skin's style of that name, as in Unity.
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.FindStyle(str);
		}
	}
}
