// Stand-in for UnityEngine.GUISkin (Unity engine API): the set of built-in GUI styles.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle("label");
		public GUIStyle button = new GUIStyle("button");
		public GUIStyle textField = new GUIStyle("textfield");
		public GUIStyle verticalScrollbar = new GUIStyle("verticalscrollbar");
		public GUIStyle verticalScrollbarThumb = new GUIStyle("verticalscrollbarthumb");

		readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle FindStyle(string styleName)
		{
			switch (styleName.ToLowerInvariant())
			{
				case "label": return label;
				case "button": return button;
				case "textfield": return textField;
				case "verticalscrollbar": return verticalScrollbar;
				case "verticalscrollbarthumb": return verticalScrollbarThumb;
			}
			GUIStyle style;
			if (!m_Styles.TryGetValue(styleName.ToLowerInvariant(), out style))
			{
				// An unknown name gets a new style that is made and cached here, whereas Unity's
				// FindStyle returns null for it.
				style = new GUIStyle(styleName);
				m_Styles[styleName.ToLowerInvariant()] = style;
			}
			return style;
		}
	}
}
