/*
 * Second fall stage: it restarts its clip with movement stopped and returns to CHASE when the clip
 * passes normalizedEndTime.
 */
using UnityEngine;

public class TrollFallB : EnemyBehavior {
	public override void Start() {
		base.Start();
	}
	
	public override void OnEnable() {
		base.OnEnable();
		entity.animation[animationClip.name].time = 0;
		entity.movement = Vector3.zero;
		
		entity.animation.CrossFade(animationClip.name);
		
		// The camera shake and the sound are both delayed 0.1 s after the stage starts.
		com.branevia.system.Timer.TimedFunction(0.1f, delegate() {
			ActionEngine.instance.gamePlayCamera.Shake(0.4f, 12, 0.05f, 0.01f);
			audio.Play();
		});
	}
	
	public override void Update() {
		base.Update();
		
		if (entity.animation[animationClip.name].normalizedTime > normalizedEndTime) {
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
