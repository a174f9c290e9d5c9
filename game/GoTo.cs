/*
 * Steering base: each frame it asks pathSolver for a direction toward goal, flattens it, turns
 * toward it and moves forward at speed.
 */
using UnityEngine;

[System.Serializable]
public class GoTo : EnemyBehavior {
	public PathSolver pathSolver;
	public Vector3 goal;
	public float speed;
	public PathInfo pathInfo;
	
	public override void Start() {
		base.Start();
	}
	
	public override void Update() {
		pathInfo = pathSolver.Solve(entity.transform, goal);
		
		Vector3 tgt = XMath.XZPosition(pathInfo.direction);
		// A slerp factor of 5 times deltaTime turns the enemy gradually instead of snapping.
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(tgt), 5 * Time.deltaTime);
		entity.Move(entity.transform.forward * speed);
	}
}
