/*
 * The identity transition: the elapsed fraction is the progress, so 0.5 gives 0.5.
 */
namespace com.branevia.motion.tween.transition
{
	public static class LinearEase
	{
		public static float Ease(float p_ratio)
		{
			return p_ratio;
		}
	}
}
