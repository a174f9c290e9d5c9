/*
 * Chase steering built on GoTo: it walks a NavArea path toward the hero's current area one
 * waypoint at a time and, once it shares the hero's area, aims at a point distanceToKeep from the
 * hero. The goal gets a little sideways noise, and GoTo.Update turns and moves the enemy. The
 * behaviour hands off to CHASE again after chaseRate seconds outside the attack area, or to
 * SURROUND inside it when nothing on the obstacle layer lies ahead.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Chase : GoTo {
	public float chaseRate;
	private float elapsedTime;
	private float targetNoiseTimer;
	private List<NavArea> path;
	private int currentPathGoal;
	private NavArea lastKnownPlayerArea;
	private NavArea nextArea;
	
	public override void OnEnable() {
		base.OnEnable();
		elapsedTime = 0;
		goal = ActionEngine.instance.environment.heroPosition + (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized * entity.distanceToKeep;
		
		// This replaces the goal set on the line before with the hero's position plus its
		// groundMovement.
		goal = TargetPrediction();
		
		// Clearing this makes the first Update compute a fresh path.
		lastKnownPlayerArea = null;
	}
	
	public override void Update() {
		entity.animation.CrossFade(animationClip.name);
		
		// A path is only searched again when the hero changes area.
		if (ActionEngine.instance.environment.currentHeroArea != lastKnownPlayerArea) {
			path = entity.pathFinder.Find(entity.currentArea, ActionEngine.instance.environment.currentHeroArea);
			
			if (path == null)
				return;
			
			// The first waypoint is the second-to-last entry: 4 areas give index 2, a single area
			// gives index 0.
			currentPathGoal = path.Count;
			
			if (currentPathGoal > 1) {
				currentPathGoal -= 2;
			} else {
				currentPathGoal--;
			}
			goal = path[currentPathGoal].center.position;
			nextArea = path[currentPathGoal];
			
			lastKnownPlayerArea = ActionEngine.instance.environment.currentHeroArea;
			
			if (entity.currentArea == lastKnownPlayerArea) {
				goal = ActionEngine.instance.environment.heroPosition + (entity.transform.position - ActionEngine.instance.environment.heroPosition).normalized * entity.distanceToKeep;
			}
		} else {
			if (entity.currentArea != lastKnownPlayerArea) {
				if (entity.currentArea == nextArea || XMath.XZDistance(entity.transform.position, goal) < 0.5f) {
					
					// The index then counts down toward 0 as each area or goal is reached.
					if (currentPathGoal > 0)
						currentPathGoal--;
					
					if ((currentPathGoal >= 0) && (path != null) && (currentPathGoal < path.Count) && (path[currentPathGoal] != null)) {
						goal = path[currentPathGoal].center.position;
						nextArea = path[currentPathGoal];
					}
				}
			} else {
				goal = ActionEngine.instance.environment.heroPosition + (entity.transform.position - ActionEngine.instance.environment.heroPosition2d).normalized * entity.distanceToKeep;
			}
		}
		
		goal = ApplyNoise(goal);
		
		elapsedTime += Time.deltaTime;
		
		// Outside the attack area it keeps steering until chaseRate seconds pass, then requests
		// CHASE again.
		if (!entity.insideAttackArea) {
			if (elapsedTime >= chaseRate) {
				entity.ChangeIntention(EnemyActions.CHASE);
			} else {
				base.Update();
			}
		} else {
			// The ray starts 0.3 units up and looks 5 units ahead for obstacles.
			if (!Physics.Raycast(entity.transform.position + Vector3.up * 0.3f, entity.transform.forward, 5, pathSolver.obstacleLayer)) {
				entity.ChangeIntention(EnemyActions.SURROUND);
			} else {
				base.Update();
			}
		}
	}
	
	/// <summary>
	/// At most once per second it offsets the point along world X by up to 3 units, and only when
	/// the point is more than 1.5 times distanceToKeep away. Between refreshes it returns the goal
	/// field unchanged.
	/// </summary>
	private Vector3 ApplyNoise(Vector3 p_point) {
		if (targetNoiseTimer <= 0) {
			Random.seed = Random.Range(0, 9999);
			
			Vector2 result = new Vector2(Random.Range(-1f, 1), 0);
			Vector3 point = new Vector3(result.x, 0, result.y);
			
			targetNoiseTimer = 1f;
			
			if (XMath.XZDistance(entity.transform.position, p_point) > entity.distanceToKeep * 1.5f) {
				return p_point + point * 3;
			}
			return p_point;
		} else {
			targetNoiseTimer -= Time.deltaTime;
		}
		
		return goal;
	}
	
	private Vector3 TargetPrediction() {
		Vector3 newGoal = entity.transform.position;
		
		newGoal = ActionEngine.instance.environment.heroPosition + ActionEngine.instance.environment.hero.groundMovement * 1f;
		
		return newGoal;
	}
}
