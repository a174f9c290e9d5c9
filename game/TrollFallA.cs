/*
 * First fall stage: it restarts the fall clip with movement stopped and moves to FALL_B after a
 * fixed 1.5 s, whatever the clip's length.
 */
using UnityEngine;

public class TrollFallA : EnemyBehavior {
	public override void Start() {
		base.Start();
	}
	
	public override void OnEnable() {
		base.OnEnable();
		entity.animation[animationClip.name].time = 0;
		entity.movement = Vector3.zero;
		
		entity.animation.CrossFade(animationClip.name);
		
		// The switch is timed, not tied to the clip's progress.
		com.branevia.system.Timer.TimedFunction(1.5f, delegate() {
			entity.ChangeIntention(EnemyActions.FALL_B);
		});
	}
	
	public override void Update() {
		base.Update();
	}
}
