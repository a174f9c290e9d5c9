/*
 * Fourth-power curves: In starts slowly (0.5 gives 0.0625), and Out mirrors it and ends slowly
 * (0.5 gives 0.9375).
 */
namespace com.branevia.motion.tween.transition
{
	public static class QuarticEase
	{
		public static float In(float p_ratio)
		{
			return p_ratio * p_ratio * p_ratio * p_ratio;
		}

		public static float Out(float p_ratio)
		{
			float t = p_ratio - 1f;
			return 1f - t * t * t * t;
		}
	}
}
