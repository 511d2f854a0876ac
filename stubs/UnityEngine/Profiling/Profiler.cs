// Stand-in for UnityEngine.Profiling.Profiler (Unity engine API): no profiler here, the samples are ignored.
namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static void BeginSample(string name)
		{
		}

		public static void EndSample()
		{
		}
	}
}
