// Stand-in for UnityEngine.GUI (Unity engine API): immediate-mode GUI with no screen; nothing is drawn
// and nothing is ever clicked.
namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin s_Skin;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null) s_Skin = new GUISkin();
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		public static bool enabled = true;

		public static void Label(Rect position, string text)
		{
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
