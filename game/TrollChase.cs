/*
 * Troll chase: it follows the same NavArea path logic and goal noise as Chase, but moves only
 * while outside the attack area and picks its own attacks by distance. A single timer spaces the
 * attacks. Between 3.5 units and distNearAttacks with more than 2 s passed, it picks one of two
 * smash attacks and shakes the camera 1.5 s later. Under 4.5 units with more than 0.4 s passed, it
 * picks one of two punches. A looping sound plays while the behaviour is on and stops in
 * Deactivate.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TrollChase : GoTo {
	public float chaseRate;
	public float timeToCharger;
	public float distToCharger;
	public float footstompRadius;
	public float footstompPlayerTime;
	private float footstompPlayerInside;
	public float distNearAttacks;
	private float timeNearToAttack;
	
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
		
		// Clearing this makes the first Update compute a fresh path.
		lastKnownPlayerArea = null;
		
		// The walk clip is cross-faded once here over 0.5 s rather than every frame.
		entity.animation.CrossFade(animationClip.name, 0.5f);
		
		timeNearToAttack = 0;
		
		// Playback starts 0.3 s into the clip and then loops.
		audio.time = 0.3f;
		audio.Play();
		audio.loop = true;
	}
	
	public override void Deactivate() {
		base.Deactivate();
		// Stops the loop that OnEnable started.
		audio.Stop();
	}
	
	public override void Update() {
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
				// In the hero's area the goal sits distanceToKeep from the hero, along the line
				// from the hero to the troll.
				goal = ActionEngine.instance.environment.heroPosition + (entity.transform.position - ActionEngine.instance.environment.heroPosition2d).normalized * entity.distanceToKeep;
			}
		}
		
		goal = ApplyNoise(goal);
		
		elapsedTime += Time.deltaTime;
		
		// Inside the attack area the troll stops moving but keeps choosing attacks below.
		if (!entity.insideAttackArea) {
			base.Update();
		}
		
		timeNearToAttack += Time.deltaTime;
		// Example: with distNearAttacks 10, the hero at 6 units and 2.1 s since the last attack, a
		// smash starts.
		if ((entity.distanceToTarget < distNearAttacks) && (entity.distanceToTarget > 3.5f) && (timeNearToAttack > 2)) {
			// Resetting the timer here also blocks the punch check below in the same frame, since
			// 0 is not above 0.4.
			timeNearToAttack = 0;
			
			// Random.Range with integers excludes the upper bound, so each smash has a 50% chance.
			if (Random.Range(0, 2) == 0) {
				entity.ChangeIntention(EnemyActions.SMASH_A);
			} else {
				entity.ChangeIntention(EnemyActions.SMASH_B);
			}
			
			com.branevia.system.Timer.TimedFunction(1.5f, delegate() {
				ActionEngine.instance.gamePlayCamera.Shake(2.1f, 20, 0.4f);
			});
		}
		
		// Close range: once 0.4 s have passed it picks either punch at even odds.
		if (entity.distanceToTarget < 4.5f && (timeNearToAttack > 0.4f)) {
			if (Random.Range(0, 2) == 0) {
				entity.ChangeIntention(EnemyActions.PUNCH_A);
			} else {
				entity.ChangeIntention(EnemyActions.PUNCH_C);
			}
			
			timeNearToAttack = 0;
		}
	}
	
	/// <summary>
	/// At most once per second it offsets the point along world X by up to 3 units, only when the
	/// point is more than 1.5 times distanceToKeep away. Otherwise it returns the goal field.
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
