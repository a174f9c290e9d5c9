/*
 * Base melee attack with frame timing: the clip time is turned into a frame count at 60 per
 * second, and hit boxes, a one-shot hit sound and particle spawns are switched by frame windows.
 * When the clip is almost over it moves to SURROUND and gives the enemy this attack's delay. A hit
 * box that touches the hero calls HitBoxCollision, which deals power damage.
 */
using UnityEngine;

public class EnemyAttack : EnemyBehavior {
	public int startHitFrame;
	public int startAudioFrame;
	public int endHitFrame;
	public int currentFrame;
	public float power;
	public EnemyHitBox[] hitBoxes;
	public ParticleAttack[] particles;
	public GameObject hitEffect;
	public float attackDelay;
	public bool comboStopper;
	
	public AudioClip hitTimeAudio;
	protected bool audioPlayed;
	public AudioAttack[] audios;
	
	private void Awake() {
		for(int i = 0; i < audios.Length; i++) {
			audios[i].audioSource = gameObject.AddComponent<AudioSource>();
			audios[i].audioSource.playOnAwake = false;
		}
	}
	
	/// <summary>
	/// Zeroes movement, rewinds the clip and clears the played flags, so each activation replays
	/// the whole attack.
	/// </summary>
	public override void OnEnable() {
		base.OnEnable();
		
		entity.movement = Vector3.zero;
		
		entity.animation[animationClip.name].time = 0;
		audioPlayed = false;
		
		for(int i = 0; i < hitBoxes.Length; i++) {
			// Each hit box records this attack, so the hero receives this attack's power.
			hitBoxes[i].currentAttack = this;
		}
		
		Vector3 direction = ActionEngine.instance.environment.heroPosition - entity.transform.position;
		// Dropping y keeps the enemy upright while it turns to face the hero.
		direction.y = 0;
		entity.transform.rotation = Quaternion.LookRotation(direction);
		
		currentFrame = 0;
		
		for(int i = 0; i < particles.Length; i++) {
			particles[i].particleShowed = false;
		}
		
		for(int i = 0; i < audios.Length; i++) {
			// Copying i keeps each delegate on its own sound entry.
			int j = i;
			com.branevia.system.Timer.TimedFunction(audios[i].frameTime, delegate() {
				audios[j].audioSource.clip = audios[j].clip[Random.Range(0, audios[j].clip.Length)];
				audios[j].audioSource.Play();
			});
		}
	}
	
	public void OnDisable() {
		for(int i = 0; i < hitBoxes.Length; i++) {
			if (hitBoxes[i] != null)
				if (hitBoxes[i].gameObject != null)
					hitBoxes[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	public override void Update() {
		base.Update();
		
		// Example: a clip time of 0.5 s gives frame 30.
		currentFrame = (int)(entity.animation[animationClip.name].time * 60);
		
		for(int i = 0; i < hitBoxes.Length; i++) {
			// Boxes are live only strictly between the two frames: with 10 and 20, frames 11 to
			// 19.
			hitBoxes[i].gameObject.SetActiveRecursively(currentFrame > startHitFrame && currentFrame < endHitFrame);
		}
		
		entity.animation.CrossFade(animationClip.name);

		Vector3 direction = ActionEngine.instance.environment.heroPosition - entity.transform.position;
		direction.y = 0;
		
		if (entity.animation[animationClip.name].normalizedTime > 0.99f) {
			entity.ChangeIntention(EnemyActions.SURROUND);
			// Surround compares its timer with this delay before it attacks again.
			entity.attackDelay = attackDelay;
		}
		
		if (hitTimeAudio != null) {
			if (currentFrame > startAudioFrame) {
				if (!audioPlayed) {
					audio.clip = hitTimeAudio;
					audio.Play();
					audioPlayed = true;
				}
			}
		}
		
		for(int i = 0; i < particles.Length; i++) {
			// Each particle spawns once per activation, on the first frame past its frame value.
			if (!particles[i].particleShowed && currentFrame > particles[i].frame) {
				particles[i].particleShowed = true;
				Instantiate(particles[i].particle, particles[i].transfPosition.position, Quaternion.identity);
			}
		}
	}
	
	public virtual void HitBoxCollision(Hero p_hero, EnemyHitBox p_box) {
        p_hero.Damage(power, EnemyHitType.NORMAL);
		
		if (hitEffect != null) {
			Instantiate(hitEffect, p_hero.transform.position + Vector3.up, Quaternion.identity);
		}
	}
}
