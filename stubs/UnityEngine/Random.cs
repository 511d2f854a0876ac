// Stand-in for UnityEngine.Random (Unity engine API): pseudo-random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		// max is exclusive for ints, as in Unity
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}

		// max is inclusive for floats, as in Unity
		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}

		public static float value { get { return (float)s_Random.NextDouble(); } }
	}
}
