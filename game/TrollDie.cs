/*
 * Troll death: it rewinds the clip, stops movement, plays its sound and destroys the troll's
 * object once the clip reaches normalizedEndTime.
 */
using UnityEngine;

public class TrollDie : EnemyBehavior {
	public override void Start() {
		base.Start();
	}
	
	public override void OnEnable() {
		base.OnEnable();
		entity.animation[animationClip.name].time = 0;
		// Zeroing movement keeps the troll from sliding during the death clip.
		entity.movement = Vector3.zero;
		entity.animation.CrossFade(animationClip.name);
		
		audio.Play();
	}
	
	public override void Update() {
		base.Update();
		
		if (entity.animation[animationClip.name].normalizedTime >= normalizedEndTime) {
			Destroy(entity.gameObject);
		}
	}
}
