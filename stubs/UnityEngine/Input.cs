// Stand-in for UnityEngine.Input (Unity engine API): there is no keyboard or touch screen, so nothing is ever pressed.
namespace UnityEngine
{
	public static class Input
	{
		public static bool anyKeyDown
		{
			get { return false; }
		}
	}
}
