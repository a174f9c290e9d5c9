/*
 * Hit reaction for an enemy, with per-sound delayed playback: each AudioHit entry gets its own
 * AudioSource and, on each activation, plays one random clip after its timeToPlay delay. During
 * the reaction the enemy stands still, then returns to CHASE once the clip reaches
 * normalizedEndTime.
 */
using UnityEngine;

[System.Serializable]
public class AudioHit {
	public AudioClip[] clip;
	public float timeToPlay;
	
	AudioSource _audioSource;
	
	[HideInInspector]
	public bool played = false;
	[HideInInspector]
	public AudioSource audioSource {
		get {
			return _audioSource;
		}
		// Assigning a source also disables playOnAwake and, when clips exist, preloads a random
		// one.
		set {
			_audioSource = value;
			_audioSource.playOnAwake = false;
			
			if (clip != null)
				_audioSource.clip = clip[Random.Range(0, clip.Length)];
		}
	}
}

public class EnemyHitted : EnemyBehavior {
	public AudioHit[] audios;
	
	public float speed;
	
	private void Awake() {
		for(int i = 0; i < audios.Length; i++) {
			audios[i].audioSource = gameObject.AddComponent<AudioSource>();
			audios[i].audioSource.playOnAwake = false;
		}
	}
	
	public override void Start() {
		base.Start();
		
		// An unset speed of 0 is treated as 1.
		if (speed == 0)
			speed = 1;
	}
	
	public override void OnEnable() {
		base.OnEnable();
		entity.animation[animationClip.name].time = 0;
		
		for(int i = 0; i < audios.Length; i++) {
			// j gives each delayed delegate its own entry.
			int j = i;
			com.branevia.system.Timer.TimedFunction(audios[i].timeToPlay, delegate() {
				audios[j].audioSource.clip = audios[j].clip[Random.Range(0, audios[j].clip.Length)];
				audios[j].audioSource.Play();
			});
		}
	}
	
	public override void Update() {
		base.Update();
		
		entity.animation.CrossFade(animationClip.name);
		// Moving with a zero vector holds the enemy in place during the reaction.
		entity.Move(Vector3.zero);
		
		if (entity.animation[animationClip.name].normalizedTime >= normalizedEndTime) {
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
