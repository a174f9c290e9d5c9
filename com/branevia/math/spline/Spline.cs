/*
 * Keeps an ordered list of control points and samples a point and derivative along it by a ratio
 * from 0 to 1. Spline<T> interpolates linearly between neighbouring points, while CatmullRom<T>
 * passes through every point on a Catmull-Rom curve. Instance Sample methods switch on T's type
 * name and cast this through object to a typed spline, which reaches the static overload for that
 * type; unmatched types get SplinePoint<T>.zero. For Vector3 points, ProjectionRatio maps a
 * position to the nearest ratio on the polyline, and Project then samples at that ratio.
 */
using UnityEngine;

using com.branevia;
using com.branevia.system.collections.generic;

namespace com.branevia.math.spline
{
	public class Spline<T>  : XList<T>
    {

		public Spline(int p_count) : base(p_count)
		{

		}

        /// <summary>
        /// Assumes at least one point; removes and returns the last one.
        /// </summary>
        public T Pop()
		{
			T point = this[Count - 1];
			this.RemoveAt(Count - 1);
			return point;
		}

		public virtual SplinePoint<T> Sample(float p_ratio)
		{
			switch (typeof(T).Name)
			{
				case "Vector3": return (SplinePoint<T>)(object)Spline<Vector3>.Sample((Spline<Vector3>)(object)this, p_ratio);
				default: return SplinePoint<T>.zero;
			}
		}

		public virtual void Normalize()
		{
		
		}

		/// <summary>
		/// Fallback for types that have no overload of their own; it always returns zero.
		/// </summary>
		public static SplinePoint<T> Sample(Spline<T> p_spline, float p_ratio)
		{
			return SplinePoint<T>.zero;
		}
		/// <summary>
		/// The ratio spans the whole list, so with 5 points a ratio of 0.6 gives realRatio 2.4,
		/// which means prev 2, next 3 and localRatio 0.4. At ratio 1, next is clamped to the last
		/// index, so both ends are the last point. Expects a ratio in [0, 1] and at least one
		/// point.
		/// </summary>
		public static SplinePoint<Vector3> Sample(Spline<Vector3> p_spline, float p_ratio)
		{
            int count = p_spline.Count;
			float realRatio = (count - 1) * p_ratio;
            float localRatio = realRatio - (int)realRatio;
			int prev = (int)realRatio;
			int next = Mathf.Min((int)(realRatio + 1f), count - 1);

            // Point
			Vector3 left = p_spline[prev];
			Vector3 right = p_spline[next];
			SplinePoint<Vector3> point = SplinePoint<Vector3>.zero;
			point.point = XMath.Lerp(left, right, localRatio);
			// The difference across the segment, not scaled by the point count.
			point.derivative = right - left;

			return point;
		}

		public float ProjectionRatio(Vector3 p_point)
		{
			float minDistance = Mathf.Infinity;
			Vector3 left = Vector3.zero;
			Vector3 right = Vector3.zero;
			int minIndex = 0;
			// On a tie the first segment stays, because the comparison is strict. With fewer than
			// two points the loop does not run.
			for(int i = 1; i < Count; i++)
			{
                float d = XMath.PointSegmentDistance(p_point, (Vector3)(object)this[i-1], (Vector3)(object)this[i]);
				if(d < minDistance)
				{
					minDistance = d;
					left = (Vector3)(object)this[i-1];
					right = (Vector3)(object)this[i];
					minIndex = i - 1;
				}
			}

			Vector3 direction = (right - left);
			float dot = Vector3.Dot(p_point - left, direction.normalized);

			// Turns the fraction along the nearest segment into a ratio over the whole list: with
			// 3 points, segment 1 and fraction 0.5 give (0.5 + 1) / 2 = 0.75. Positions beyond
			// either end are clamped.
			float ratio = (dot/direction.magnitude);
			ratio = (ratio + minIndex) / (Count-1);
			ratio = Mathf.Clamp(ratio, 0f, 1f);

			return ratio;
		}

		/// <summary>
		/// Uses the same nearest-segment search as ProjectionRatio but returns that segment's
		/// endpoints; only Vector3 is handled, and other types get the default.
		/// </summary>
		public SplineSegment<T> NearestSegment(T p_point)
		{
			switch (typeof(T).Name)
			{
				case "Vector3": 
				{
					SplineSegment<Vector3> segment = new SplineSegment<Vector3>(Vector3.zero, Vector3.zero);
					float minDistance = Mathf.Infinity;
					Vector3 left = Vector3.zero;
					Vector3 right = Vector3.zero;
					for(int i = 1; i < Count; i++)
					{
						float d = XMath.PointSegmentDistance((Vector3)(object)p_point, (Vector3)(object)this[i-1], (Vector3)(object)this[i]);
						if(d < minDistance)
						{
							minDistance = d;
							segment.start = (Vector3)(object)this[i-1];
							segment.end = (Vector3)(object)this[i];
						}
					}
					return (SplineSegment<T>)(object)segment;
				}
				default: return default(SplineSegment<T>);
			}
		}

    }

	class CatmullRom
	{
        
	}

	public class CatmullRom<T> : Spline<T>
	{
		public CatmullRom(int p_count) : base(p_count)
		{
		
		}

		public override SplinePoint<T> Sample(float p_ratio)
		{
			switch (typeof(T).Name)
			{
				case "Single": return (SplinePoint<T>)(object)CatmullRom<float>.Sample((Spline<float>)(object)this, p_ratio);
                case "Vector2": return (SplinePoint<T>)(object)CatmullRom<Vector2>.Sample((Spline<Vector2>)(object)this, p_ratio);
				case "Vector3": return (SplinePoint<T>)(object)CatmullRom<Vector3>.Sample((Spline<Vector3>)(object)this, p_ratio);
				case "Vector4": return (SplinePoint<T>)(object)CatmullRom<Vector4>.Sample((Spline<Vector4>)(object)this, p_ratio);
                case "Color":
                {
                    // The colours are sampled as XColor, which has the arithmetic the curve needs.
                    Spline<XColor> colors = new Spline<XColor>(Count);
                    // Each Color is converted to XColor when added, and the sampled point and
                    // derivative are converted back for the result.
                    foreach (Color color in (Spline<Color>)(object)this)
                        colors.Add(color);
                    SplinePoint<XColor> sample = CatmullRom<XColor>.Sample(colors, p_ratio);
                    return (SplinePoint<T>)(object)new SplinePoint<Color> { point = sample.point, derivative = sample.derivative };
                }
				case "Quaternion": return (SplinePoint<T>)(object)Spline<Quaternion>.Sample((Spline<Quaternion>)(object)this, p_ratio);
                case "Transform": return (SplinePoint<T>)(object)CatmullRom<Transform>.Sample((Spline<Transform>)(object)this, p_ratio);
				default: return SplinePoint<T>.zero;
			}
		}

        /// <summary>
        /// The ratio comes from the straight segments between control points and is then applied to
        /// the curve, so the returned point can differ from the nearest point on the curve.
        /// </summary>
        public SplinePoint<T> Project(T p_point)
		{
			switch (typeof(T).Name)
			{
				case "Vector3": return this.Sample(ProjectionRatio((Vector3)(object)p_point));
				default: return SplinePoint<T>.zero;
			}
		}

		public override void Normalize()
		{
		}

		/// <summary>
		/// Uniform Catmull-Rom on the segment from l0 to r0, with l1 and r1 as the outer
		/// neighbours; at the ends, a missing neighbour reuses the first or last point. For points
		/// 0, 1, 2, 3 at ratio 0.5: prev is 1 and t is 0.5, so l1 is 0, l0 is 1, r0 is 2 and r1 is
		/// 3. Both higher-order coefficients are then 0, so point is 1.5 and derivative is 1. At
		/// ratio 1 every index clamps to the last point, so the result is that point.
		/// </summary>
		public static SplinePoint<float> Sample(Spline<float> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
			float l0 = p_spline[prev];
			float l1 = p_spline[prev < 1 ? 0 : prev - 1];
			float r0 = p_spline[prev >= count-1 ? count-1 : prev + 1];
			float r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1];

			SplinePoint<float> point = SplinePoint<float>.zero;
			// Horner form of 0.5 (2 l0 + (r0 - l1) t + a t² + b t³), where a = 2 l1 - 5 l0 + 4 r0
			// - r1 and b = -l1 + 3 (l0 - r0) + r1; it gives l0 at t = 0 and r0 at t = 1.
			point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			// Derivative with respect to t within the segment, not with respect to p_ratio: 0.5
			// (r0 - l1) + t (a + 1.5 b t).
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}

        public static SplinePoint<Vector2> Sample(Spline<Vector2> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
            Vector2 l0 = p_spline[prev];
			Vector2 l1 = p_spline[prev < 1 ? 0 : prev - 1];
			Vector2 r0 = p_spline[prev >= count-1 ? count-1 : prev + 1];
			Vector2 r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1];

			SplinePoint<Vector2> point = SplinePoint<Vector2>.zero;
			point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}

        public static SplinePoint<Vector3> Sample(Spline<Vector3> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
            Vector3 l0 = p_spline[prev];
			Vector3 l1 = p_spline[prev < 1 ? 0 : prev - 1];
			Vector3 r0 = p_spline[prev >= count-1 ? count-1 : prev + 1];
			Vector3 r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1];

			SplinePoint<Vector3> point = SplinePoint<Vector3>.zero;
            point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}

		public static SplinePoint<Vector4> Sample(Spline<Vector4> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
            Vector4 l0 = p_spline[prev];
			Vector4 l1 = p_spline[prev < 1 ? 0 : prev - 1];
			Vector4 r0 = p_spline[prev >= count-1 ? count-1 : prev + 1];
			Vector4 r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1];

			SplinePoint<Vector4> point = SplinePoint<Vector4>.zero;
            point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}

		/// <summary>
		/// The same formula on XColor, relying on XColor's own arithmetic operators.
		/// </summary>
		public static SplinePoint<XColor> Sample(Spline<XColor> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
			XColor l0 = p_spline[prev];
			XColor l1 = p_spline[prev < 1 ? 0 : prev - 1];
			XColor r0 = p_spline[prev >= count-1 ? count-1 : prev + 1];
			XColor r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1];

			SplinePoint<XColor> point = SplinePoint<XColor>.zero;
            point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}
        
		/// <summary>
		/// Reads each Transform's position at sampling time, so the curve follows the transforms as
		/// they move; the result is a Vector3 point.
		/// </summary>
		public static SplinePoint<Vector3> Sample(Spline<Transform> p_spline, float p_ratio)
		{
			int count = p_spline.Count;
			float localRatio = (count - 1) * p_ratio;
			localRatio -= (int)localRatio;

			int prev = (int)((count-1) * p_ratio);
			Vector3 l0 = p_spline[prev].position;
			Vector3 l1 = p_spline[prev < 1 ? 0 : prev - 1].position;
			Vector3 r0 = p_spline[prev >= count-1 ? count-1 : prev + 1].position;
			Vector3 r1 = p_spline[prev < (count-1) - 1 ? prev + 2 : count-1].position;

			SplinePoint<Vector3> point = SplinePoint<Vector3>.zero;
			point.point = 0.5f * (2.0f * l0 + localRatio * ((r0 - l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + (-l1 + 3.0f * (l0 - r0) + r1) * localRatio)));
			point.derivative = 0.5f * (r0-l1) + localRatio * ((2.0f * l1 - 5.0f * l0 + 4 * r0 - r1) + 1.5f * ((-l1 + 3.0f * (l0 - r0) + r1) * localRatio));
			return point;
		}
    }
}
