// Stands in for the framework's tween helper (kairo.unity.graph.Graph).
using System;

namespace kairo.unity.graph
{
	public class Graph
	{
		// value from start to end after time t of duration d; ease -100 (ease in) .. 0 (linear) .. 100 (ease out)
		public static int Easing(float start, float end, int d, int t, float ease)
		{
			float p = d <= 0 ? 1f : Math.Clamp((float)t / d, 0f, 1f);
			float e = Math.Clamp(ease, -100f, 100f) / 100f;
			float q = e > 0 ? p * (2f - p) : p * p;
			p += Math.Abs(e) * (q - p);
			return (int)(start + (end - start) * p);
		}
	}
}
