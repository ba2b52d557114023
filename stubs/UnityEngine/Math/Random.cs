// Stand-in for UnityEngine.Random: the engine's shared pseudo-random generator.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// This value never reaches 1 here; Unity's value can be 1.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + (int)(generator.NextDouble() * ((long)max - min));
			return min - (int)(generator.NextDouble() * ((long)min - max));
		}
	}
}
