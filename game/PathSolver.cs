/*
 * Steers an entity toward a goal around obstacles. A clear ray to the goal returns that direction
 * at once. Otherwise the direction starts at the blocking Obstacle's best exit, and probe rays in
 * the entity's local directions add reflections off the surfaces they face. When probes 0 and 1
 * are both blocked, a sideways escape is picked from what those probes hit on the previous call.
 * Because oldRight, oldLeft and lastScapeDirection persist between calls, each result depends on
 * earlier calls.
 */
using UnityEngine;

[System.Serializable]
public class PathSolver
{
	/// <summary>
	/// viewDistance needs an entry for each direction, and at least two probes are needed; probes 0
	/// and 1 feed oldRight and oldLeft.
	/// </summary>
	public Vector3[] directionsToSee;
	public float[] viewDistance;
	public LayerMask obstacleLayer;
	
	private Vector3 direction;
	
	private Transform oldRight;
	private Transform oldLeft;
	
	private bool lastScapeDirection;

	public PathInfo Solve (Transform p_entity, Vector3 p_goal)
	{
		PathInfo pathInfo = new PathInfo();
		pathInfo.blockedDirections = new bool[directionsToSee.Length];
		pathInfo.obstacles = new Transform[directionsToSee.Length];
		
		// All rays start 0.3 units above the entity's origin.
		Vector3 entityPosition = p_entity.position + new Vector3(0, 0.3f, 0);
		Vector3 entityForward = p_entity.forward;
		
		
		Vector3 forward = (p_goal - entityPosition).normalized;
		RaycastHit hit;
		
		// When nothing lies within 5 units toward the goal, the goal direction is returned and the
		// probes are skipped.
		if (!Physics.Raycast(entityPosition, forward, out hit, 5, obstacleLayer)) {
			Debug.DrawRay(entityPosition, forward * 5, Color.yellow);
			pathInfo.direction = forward;
			return pathInfo;
		}
		
		Obstacle ob = hit.collider.GetComponent<Obstacle>();
		
		if (ob != null) {
			direction = (ob.GetBestExit(p_goal) - entityPosition).normalized;
			Debug.DrawRay(entityPosition, direction * (ob.GetBestExit(p_goal) - entityPosition).magnitude, Color.yellow);
		} else {
			direction = forward;
		}
		
		for (int i = 0; i < directionsToSee.Length; i++) {
			Vector3 v = XMath.XZPosition(p_entity.TransformDirection(directionsToSee[i]));
			if (Physics.Raycast(entityPosition, v, out hit, viewDistance[i], obstacleLayer)) {
				Vector3 normal = XMath.XZPosition(hit.normal).normalized;
				pathInfo.blockedDirections[i] = true;
				pathInfo.obstacles[i] = hit.transform;
				
				// Only surfaces whose normal points against the entity's forward add a reflection,
				// weighted by the absolute tangent of its angle to forward: 45 degrees gives 1,
				// and angles near 90 grow very large. Any other hit resets the direction to
				// forward, dropping earlier sums.
				if (Vector3.Dot(entityForward, normal) < 0) {
					// The deflection is weighted by the tangent of the angle, which Angle returns in
					// degrees.
					direction += Vector3.Reflect(v, normal) * Mathf.Abs(Mathf.Tan(Vector3.Angle(entityForward, Vector3.Reflect(v, normal)) * Mathf.Deg2Rad));
					
					Debug.DrawRay(hit.point, Vector3.Reflect(v, normal) * Mathf.Abs(Mathf.Tan(Vector3.Angle(entityForward, Vector3.Reflect(v, normal)) * Mathf.Deg2Rad)), Color.red);
				} else {
					direction = entityForward;
				}
				Debug.DrawRay(entityPosition, v * hit.distance, Color.yellow);
			} else {
				Debug.DrawRay(entityPosition, v * viewDistance[i], Color.green);
			}
		}
		
		// If probe 0 hit nothing last call, the entity escapes to its left; if probe 1 hit
		// nothing, it escapes to its right. If both hit something, it repeats the side chosen
		// before.
		if (pathInfo.blockedDirections[0] && pathInfo.blockedDirections[1]) {
			if (oldRight == null) {
				direction = -p_entity.right;
				lastScapeDirection = false;
			} else if (oldLeft == null) {
				direction = p_entity.right;
				lastScapeDirection = true;
			} else {
				if (lastScapeDirection) {
					direction = p_entity.right;
				} else {
					direction = -p_entity.right;
				}
			}
		}
		
		// Saved after the escape check so the next call can compare against this call's hits.
		oldRight = pathInfo.obstacles[0];
		oldLeft = pathInfo.obstacles[1];
		
		pathInfo.direction = direction;
			
		return pathInfo;
	}
}
