/*
 * Static vector helpers: distances measured in the x-z plane, the distance from a point to an
 * infinite line or to a segment, and unclamped linear interpolation.
 */
using UnityEngine;

public class XMath
{
	public XMath()
	{
	}
	
	public static float XZDistance(Vector3 p1, Vector3 p2)
	{
		Vector3 offset = p2 - p1;
		offset.y = 0;
		return offset.magnitude;
	}
	
	public static Vector3 XZPosition(Vector3 p)
	{
		return new Vector3(p.x, 0, p.z);
	}
	
	public static float PointLineDistance(Vector3 point, Vector3 lineOrigin, Vector3 lineDirection)
	{
		Vector3 distanceVector = point - lineOrigin;
		
		float distance = distanceVector.magnitude;
		float dotProduct = Vector3.Dot(distanceVector, lineDirection.normalized);
		
		// By Pythagoras, the perpendicular distance is sqrt(|d|² - projection²). Max keeps
		// rounding from producing a negative value. For example, d = (3, 4, 0) with direction x
		// gives sqrt(25 - 9) = 4.
		return Mathf.Sqrt(Mathf.Max(distance * distance - dotProduct * dotProduct, 0f));
	}
	
	public static float PointSegmentDistance(Vector3 point, Vector3 start, Vector3 end)
	{
		Vector3 distanceVector = point - start;
		Vector3 segmentVector = end - start;
		float segmentLenth = segmentVector.magnitude;
		
		segmentVector = segmentVector.normalized;
		float dotDistance = Vector3.Dot(distanceVector, segmentVector);
		
		// A projection before the start or past the end means the nearest point is that endpoint.
		// A zero-length segment normalizes to zero, so this returns the distance to the start.
		if (dotDistance <= 0) return distanceVector.magnitude;
		if (dotDistance >= segmentLenth) return (point - end).magnitude;
		
		return Mathf.Sqrt(Mathf.Max(distanceVector.magnitude * distanceVector.magnitude - dotDistance * dotDistance, 0f));
	}
	
	public static Vector2 Lerp(Vector2 v0, Vector2 v1, float r)
	{
		// r is not clamped, so values outside 0..1 extrapolate.
		return v0 + (v1 - v0) * r;
	}
	
	public static Vector3 Lerp(Vector3 v0, Vector3 v1, float r)
	{
		return v0 + (v1 - v0) * r;
	}
}
