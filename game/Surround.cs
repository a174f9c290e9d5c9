/*
 * Distance-keeping state: the enemy stays between distanceToKeep and 3.2 times that distance from
 * the hero, facing the hero as it walks. When far away and another enemy blocks the line to the
 * hero, it strafes sideways. Within the band it switches to ATTACK once its timer reaches
 * entity.attackDelay, and with surroundLimit on it attacks after limitTime whatever the distance.
 */
using UnityEngine;

[System.Serializable]
public class Surround : EnemyBehavior {
	public AnimationClip walkForward;
	public AnimationClip walkBackwards;
	public AnimationClip walkRight;
	public float speed;
	public bool surroundLimit;
	public float limitTime;
	
	private float timer;
	private bool walkingLeft;
	public LayerMask obstacleLayer;
	
	public override void Start() {
		base.Start();
		// All three walk clips play at this behaviour's animationSpeed.
		entity.animation[walkForward.name].speed = entity.animation[walkRight.name].speed = entity.animation[walkBackwards.name].speed = animationSpeed;
	}
	
	public override void OnEnable() {
        base.OnEnable();
		entity.animation.CrossFade(walkForward.name);
		// Resetting the timer restarts the attack wait on each activation.
		timer = 0;
	}
	
	public override void Update() {
		base.Update();
		AdjustDistance();
	}
	
	private void AdjustDistance() {
		// Example: with distanceToKeep 2 the band runs from 2 to 6.4; farther makes it close in,
		// nearer makes it back off.
		if (entity.distanceToTarget > entity.distanceToKeep * 3.2f) {
			// The forward ray starts one unit up and reaches as far as the hero.
			Ray ray = new Ray(entity.transform.position + Vector3.up, entity.transform.forward);
			RaycastHit result;
			
			if (Physics.Raycast(ray, out result, (ActionEngine.instance.environment.heroPosition - entity.transform.position).magnitude)) {
				if (result.collider.tag == "Enemy") {
					// Another enemy ahead, so it probes 2 units to its right for a second enemy.
					ray = new Ray(entity.transform.position + Vector3.up, entity.transform.right);
					if (Physics.Raycast(ray, out result, (2))) {
						if (result.collider.tag == "Enemy") {
							// Right side blocked as well: it strafes left and remembers that.
							WalkLeft();
							walkingLeft = true;
							return;
						}
					} else {
						// Right side clear: it keeps strafing left if it already was, otherwise
						// strafes right.
						if (walkingLeft) {
							WalkLeft();
							walkingLeft = true;
						} else {
							WalkRight();
						}
					}
				} else {
					walkingLeft = false;
					WalkForward();
				}
			} else {
				walkingLeft = false;
				WalkForward();
			}
		} else if (entity.distanceToTarget < entity.distanceToKeep) {
			WalkBackwards();
		} else if (timer >= entity.attackDelay) {
			entity.ChangeIntention(EnemyActions.ATTACK);
		}
		
		// The limit switches to ATTACK after limitTime even while the enemy is still too far or
		// too close.
		if (surroundLimit) {
			if (timer >= limitTime) {
				entity.ChangeIntention(EnemyActions.ATTACK);
			}
		}
		
		timer += Time.deltaTime;
	}
	
	private void WalkRight() {
		Vector3 direction = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		direction.y = 0;
		
		entity.Move(entity.transform.right * speed);
		
		// Strafing keeps turning toward the hero, at a slerp factor of 10 times deltaTime.
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(direction), 10*Time.deltaTime);
		entity.animation.CrossFade(walkRight.name);
	}
	
	private void WalkLeft() {
		Vector3 direction = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		direction.y = 0;
		
		// Moving along negative right strafes left; it uses the walkRight clip.
		entity.Move(-entity.transform.right * speed);
		
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(direction), 10*Time.deltaTime);
		entity.animation.CrossFade(walkRight.name);
	}
	
	private void WalkBackwards() {
		Vector3 direction = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		direction.y = 0;
		
		// It backs away along the flattened hero direction while still facing the hero.
		entity.Move(-direction * speed);
		
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(direction), 10*Time.deltaTime);
		entity.animation.CrossFade(walkBackwards.name);
	}
	
	private void WalkForward() {
		Vector3 direction = (ActionEngine.instance.environment.heroPosition - entity.transform.position).normalized;
		direction.y = 0;
		
		entity.Move(direction * speed);
		
		entity.transform.rotation = Quaternion.Slerp(entity.transform.rotation, Quaternion.LookRotation(direction), 10*Time.deltaTime);
		entity.animation.CrossFade(walkForward.name);
	}
}
