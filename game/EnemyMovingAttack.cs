/*
 * Attack that moves the enemy along its facing during two frame windows, on top of EnemyAttack's
 * hit timing.
 */
using UnityEngine;

public class EnemyMovingAttack : EnemyAttack {
	public float fwdSpeed;
	public float rwdSpeed;
	public int frameStart;
	public int frameChange;
	public int restartFrame;
	public int stopFrame;
	
	public override void Update() {
		base.Update();
		
		// currentFrame is refreshed by base.Update first, so both windows use this frame's value.
		// A negative rwdSpeed moves the enemy backwards.
		if (currentFrame > frameStart && currentFrame < frameChange) {
			entity.Move(entity.transform.forward * fwdSpeed);
		} else {
			if (currentFrame > restartFrame && currentFrame < stopFrame) {
				entity.Move(entity.transform.forward * rwdSpeed);
			} else {
				entity.Move(Vector3.zero);
			}
		}
	}
}
