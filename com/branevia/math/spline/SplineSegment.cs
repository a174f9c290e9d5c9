namespace com.branevia.math.spline
{
	/// <summary>
	/// The two control points that bound a straight piece of a spline.
	/// </summary>
	public struct SplineSegment<T>
	{
		public T start;
		public T end;

		public SplineSegment(T p_start, T p_end)
		{
			start = p_start;
			end = p_end;
		}
	}
}
