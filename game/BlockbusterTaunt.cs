/*
 * Taunt reaction: on enable it rewinds its clip, turns the enemy straight at the hero and plays
 * one random clip per sound entry after that entry's delay. When the clip passes normalizedEndTime
 * it switches back to CHASE.
 */
using UnityEngine;

public class BlockbusterTaunt : EnemyBehavior {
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
		
		// The raw difference includes height, so the enemy can tilt if the hero stands higher or
		// lower.
		entity.transform.forward = ActionEngine.instance.hero.transform.position - entity.transform.position;
		
		for(int i = 0; i < audios.Length; i++) {
			// j is copied for each pass, so each delayed delegate uses its own sound entry.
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
