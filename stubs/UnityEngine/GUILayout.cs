// Stand-in for UnityEngine.GUILayout (Unity engine API): automatic-layout GUI with no screen; a button
// is clicked, a toggle switched and a grid's item selected only when the host taps its label
// (GUI.StandInTap), edited values come back unchanged.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption("MinHeight", minHeight); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption("MaxWidth", maxWidth); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption("MaxHeight", maxHeight); }

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }

		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Tapped(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Tapped(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return text; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Tapped(text) ? !value : value; }
		/// <summary>
		/// Taps are never checked here, so the selection never changes, whereas Unity returns the
		/// index of the clicked tab.
		/// </summary>
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }
		/// <summary>
		/// When a label appears more than once, a tap selects its first cell.
		/// </summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { int tapped = System.Array.FindIndex(texts, GUI.Tapped); return tapped >= 0 ? tapped : selected; }
		/// <summary>
		/// Unlike the overload above, this one never looks for a tap and always returns selected,
		/// whereas Unity returns the clicked cell.
		/// </summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return selected; }
	}
}
