/*
 * Stun reaction: on enable it rewinds and cross-fades its clip, shakes the gameplay camera and
 * plays one random clip per sound entry after that entry's frameTime delay. Once the clip passes
 * normalizedEndTime it switches the enemy back to CHASE.
 */
using UnityEngine;

public class BlockbusterStun : EnemyBehavior {
	public AudioAttack[] audios;
	
	private void Awake() {
		for(int i = 0; i < audios.Length; i++) {
			audios[i].audioSource = gameObject.AddComponent<AudioSource>();
			audios[i].audioSource.playOnAwake = false;
		}
	}
	
	public override void OnEnable() {
		base.OnEnable();
		entity.animation[animationClip.name].time = 0;
		entity.animation.CrossFade(animationClip.name);
		ActionEngine.instance.gamePlayCamera.Shake(4f, 16, 0.2f, 0.01f);
		
		for(int i = 0; i < audios.Length; i++) {
			// j is a fresh copy for each pass, so each delegate keeps its own index instead of the
			// loop's final value.
			int j = i;
			com.branevia.system.Timer.TimedFunction(audios[i].frameTime, delegate() {
				audios[j].audioSource.clip = audios[j].clip[Random.Range(0, audios[j].clip.Length)];
				audios[j].audioSource.Play();
			});
		}
	}
	
	public override void Update() {
		base.Update();
		
		if (entity.animation[animationClip.name].normalizedTime > normalizedEndTime) {
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
