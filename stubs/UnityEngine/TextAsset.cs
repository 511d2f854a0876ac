// Stand-in for UnityEngine.TextAsset (Unity engine API): the text of an asset file.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;

		public TextAsset()
			: this("")
		{
		}

		public TextAsset(string text)
		{
			m_Text = text ?? "";
		}

		public string text { get { return m_Text; } }
	}
}
