/*
 * Troll hit reaction: it picks one of two hit clips at random, plays each AudioHit entry after its
 * own delay and holds the troll still. It switches back to CHASE once the chosen clip reaches
 * normalizedEndTime.
 */
using UnityEngine;

public class TrollHit : EnemyBehavior {
	public AudioHit[] audios;
	
	public AnimationClip hit0;
	public AnimationClip hit1;
	
	/// <summary>
	/// The chosen clip's name, kept so Update checks the clip that is actually playing.
	/// </summary>
	string currentClip;
	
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
		// Both clips are rewound, so either choice starts from its beginning.
		entity.animation[hit0.name].time = 0;
		entity.animation[hit1.name].time = 0;
		
		currentClip = (Random.Range(0, 2) == 0) ? hit0.name : hit1.name;
		
		entity.animation.CrossFade(currentClip, 0.4f);
		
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
		
		entity.Move(Vector3.zero);
		
		if (entity.animation[currentClip].normalizedTime >= normalizedEndTime) {
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
