/*
 * Returns the escape point nearest in XZ to the desired goal, or the goal itself when there are no
 * escape points.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	public Transform[] escapePoints;

	public Vector3 GetBestExit (Vector3 p_desiredGoal)
	{
		float min = float.PositiveInfinity;
		Vector3 best = p_desiredGoal;
		
		for (int i = 0; i < escapePoints.Length; i++) {
			float dist = XMath.XZDistance(p_desiredGoal, escapePoints[i].position);
			if (dist < min) {
				min = dist;
				best = escapePoints[i].position;
			}
		}
		
		return best;
	}
}
