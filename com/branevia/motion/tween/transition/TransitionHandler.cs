namespace com.branevia.motion.tween.transition
{
	/// <summary>
	/// Shapes a tween: maps the elapsed fraction of its duration, 0 to 1, to the fraction of the way
	/// from start to end value. It may leave 0..1 on the way (OutBack overshoots) but ends at 1.
	/// </summary>
	public delegate float TransitionHandler(float p_ratio);
}
