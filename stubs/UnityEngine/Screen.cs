// Stand-in for UnityEngine.Screen (Unity engine API): a fixed landscape screen; nothing is drawn.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
