namespace com.branevia.motion.tween.transition
{
	public static class CubicEase
	{
		public static float In(float p_ratio)
		{
			return p_ratio * p_ratio * p_ratio;
		}

		public static float Out(float p_ratio)
		{
			float t = p_ratio - 1f;
			return t * t * t + 1f;
		}

		/// <summary>
		/// Overshoots the end by about 10% before settling on it.
		/// </summary>
		public static float OutBack(float p_ratio)
		{
			const float s = 1.70158f;
			float t = p_ratio - 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		}
	}
}
