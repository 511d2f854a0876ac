// Stand-in for UnityEngine.GUI (Unity engine API): immediate-mode GUI with no screen; nothing is drawn,
// and a button is clicked only when the host taps its label (StandInTap).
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

		/// <summary>Stand-in only: the label of the button that the host taps (as a finger would); the next button drawn with it answers clicked.</summary>
		public static string StandInTap;

		internal static bool Tapped(string text)
		{
			if (StandInTap == null || StandInTap != text) {
				return false;
			}
			StandInTap = null;
			return true;
		}

		public static bool Button(Rect position, string text)
		{
			return Tapped(text);
		}
	}
}
