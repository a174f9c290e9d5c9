/*
 * An enemy attack that, when enabled, restarts and cross-fades to its clip and shakes the camera.
 * Once the clip passes normalizedEndTime, it sends the enemy back to CHASE.
 */
using UnityEngine;

public class TrollPunch : EnemyAttack
{
	public override void OnEnable ()
	{
		base.OnEnable ();
		entity.animation[animationClip.name].time = 0;
		entity.animation.CrossFade(animationClip.name);
		ActionEngine.instance.gamePlayCamera.Shake(0.8f, 6, 0.2f, 0.01f);
	}
	
	public override void Update ()
	{
		base.Update ();
		if (entity.animation[animationClip.name].normalizedTime > normalizedEndTime) {
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
