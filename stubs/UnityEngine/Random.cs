// Stand-in for the Unity engine: Random (seeded from the env var UNITY_SEED when it is set).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int _seed = int.TryParse(Environment.GetEnvironmentVariable("UNITY_SEED"), out int s) ? s : Environment.TickCount;
		static System.Random rng = new System.Random(_seed);
		// int: max excluded; float: both ends included.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)(rng.Next(0, 16777217) / 16777216.0) * (max - min);
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1); return v; } }
	}
}
