namespace com.branevia.math.spline
{
	/// <summary>
	/// A sampled point of a spline and its derivative. A struct, so that each sample filled in from
	/// zero is its own copy.
	/// </summary>
	public struct SplinePoint<T>
	{
		public T point;
		public T derivative;

		public static SplinePoint<T> zero { get { return default(SplinePoint<T>); } }
	}
}
