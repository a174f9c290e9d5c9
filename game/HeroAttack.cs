/*
 * Plays one attack animation as a frame-based state machine, counting 60 frames per second of clip
 * time. The frame decides the PRE_HIT, HIT or POST_HIT state, and the state drives hit boxes,
 * effects, sounds and combo exits. OnEnable resets all per-use flags and links the hit boxes to
 * this attack. Each frame, Update may chain into another attack, return the hero to IDLE or RUN,
 * or keep playing. HitBoxCollision applies damage when a hit box touches an enemy. AudioAttack and
 * ParticleAttack hold inspector data plus flags for the current use.
 */
using UnityEngine;

[System.Serializable]
public class AudioAttack {
	public AudioClip[] clip;
	public int frameTime;
	private AudioSource _audioSource;
	/// <summary>
	/// Assigning a source sets playOnAwake off and preloads a random clip; Awake assigns one new
	/// AudioSource per entry.
	/// </summary>
	[HideInInspector]
	public AudioSource audioSource {
		get {
			return _audioSource;
		}
		set {
			_audioSource = value;
			_audioSource.playOnAwake = false;
			if(clip != null && clip.Length > 0) {
				_audioSource.clip = clip[Random.Range(0, clip.Length)];
			}
		}
	}
	/// <summary>
	/// Set once the entry has played in this use of the attack; OnEnable clears it.
	/// </summary>
	[HideInInspector]
	public bool played;
}

[System.Serializable]
public class ParticleAttack {
	public GameObject particle;
	public float frame;
	public Transform transfPosition;
	/// <summary>
	/// Cleared in HeroFireAttack.OnEnable, so each particle spawns once per use.
	/// </summary>
	[HideInInspector]
	public bool particleShowed;
}

public class HeroAttack : HeroBehavior {
	
	/**	First frame of the hit window.	*/
	public int startHitFrame;
	/**	Last frame of the hit window.	*/
	public int endHitFrame;
	
	/// <summary>
	/// Clip length in frames at 60 per second; a 1.5 s clip gives 90.
	/// </summary>
	[HideInInspector]
	public int totalFrames;
	[HideInInspector]
	public HeroAttackState currentState;
	public AttackNode[] exitMoves;
	[HideInInspector]
	public HeroAttack nextAttack;
	/// <summary>
	/// An exit move waiting to be taken once this attack reaches POST_HIT.
	/// </summary>
	[HideInInspector]
	public HeroAttack bufferedAttack;
	
	public VisualEffect[] visualEffects;
	
	public float power;
	public bool shakeCamera;
	public float shakeAmount;
	public int shakeTimes;
	public int shakeFrame;
	public float positionShake;
	private bool shaked;
	private bool attackSoundPlayed;
	public bool hitOnGround;
    public Transform hitGroundOther;
	public int frameToParticles;
	public GameObject hitEffect;
	
	public AudioAttack[] audios;
	public HeroHitBox[] hitBoxes;
	public int currentFrame;
	public bool isSpecial;
	private bool showParticles;
	private bool firstTime;
	public RagdollForce ragdollForce = new RagdollForce(15.5f, 35.0f, 1.0f);
	public float cameraZoom = 1.0f;
	private void Awake() {
		for (int i = 0; i < audios.Length; i++) {
			audios[i].audioSource = gameObject.AddComponent<AudioSource>();
			audios[i].audioSource.playOnAwake = false;
		}
	}
	public override void Start () {
		base.Start();
		// The hero's animation and the reference animation get the same speed.
		totalFrames = (int)(animationClip.length * 60f);
		
		hero.animation[animationClip.name].speed = animationSpeed;
		referenceAnimation[animationClip.name].speed = animationSpeed;
	}
	public override void OnEnable () {
		base.OnEnable();
		hero.currentAttack = this;
		// Rewinds so that re-enabling always restarts the clip from the start.
		hero.animation[animationClip.name].time = 0f;
		hero.animation.CrossFade(animationClip.name);
		bufferedAttack = null;
		shaked = false;
		attackSoundPlayed = false;
		for(int i = 0; i < hitBoxes.Length; i ++){
			hitBoxes[i].currentAttack = this;
		}
		for(int i = 0; i < visualEffects.Length; i ++){
			visualEffects[i].done = false;
		}
		// The zoom lasts while the attack runs, and OnDisable restores 1.
		ActionEngine.instance.gamePlayCamera.zoomFactor = cameraZoom;
		showParticles = false;
		
		for (int i = 0; i < audios.Length; i++) {
			audios[i].played = false;
			audios[i].audioSource.time = 0;
		}
		
		if(GetComponent<HeroSpecial>() != null) {
			GetComponent<HeroSpecial>().RunSpecial();
		}
		if(GetComponent<HeroSpecialAqualad>() != null) {
			GetComponent<HeroSpecialAqualad>().RunSpecial();
		}
	}
	public void OnDisable () {
		for(int i = 0; i < hitBoxes.Length; i ++){
			if(hitBoxes[i] != null){
				hitBoxes[i].gameObject.active = false;
			}
		}
		ActionEngine.instance.gamePlayCamera.zoomFactor = 1f;
	}

	public override void Update () {
		base.Update();
		// Animation time 0.25 s gives frame 15. With startHitFrame 10 and endHitFrame 20, frame 9
		// is PRE_HIT, frames 10 to 20 are HIT and frame 21 is POST_HIT.
		currentFrame = (int)(hero.animation[animationClip.name].time * 60f);
		if(currentFrame < startHitFrame){
			currentState = HeroAttackState.PRE_HIT;
		}
		else if(currentFrame > endHitFrame){
			currentState = HeroAttackState.POST_HIT;
		}
		else{
			currentState = HeroAttackState.HIT;
		}
		
		if(!attackSoundPlayed && currentState == HeroAttackState.HIT){
			hero.PlayAttackSound();
			attackSoundPlayed = true;
		}
		for(int i = 0; i < visualEffects.Length; i ++){
			// Each effect spawns once, after its frame, at an offset turned into the hero's
			// facing.
			if(!visualEffects[i].done && currentFrame > visualEffects[i].frame){
				GameObject effect = Instantiate(visualEffects[i].effect, hero.transform.position + hero.transform.TransformDirection(visualEffects[i].offSet), Quaternion.identity) as GameObject;
				if(visualEffects[i].child == true)
					effect.transform.parent = hero.transform;
				visualEffects[i].done = true;
			}
		}
		for(int i = 0; i < hitBoxes.Length; i ++){
			// Hit boxes are active only during the HIT window.
			hitBoxes[i].gameObject.active = (currentState == HeroAttackState.HIT);
		}
		// Input is made camera-relative and flattened, then the hero turns smoothly toward it.
		Vector3 inputControl = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		inputControl.y = 0;
		if(inputControl != Vector3.zero && !ActionEngine.instance.isPaused ){
			hero.transform.rotation = Quaternion.Slerp (hero.transform.rotation, Quaternion.LookRotation (inputControl), 10f*Time.deltaTime);
		}
		if(exitMoves.Length > 0){
			for(int i = 0; i < exitMoves.Length; i ++){
				if(!exitMoves[i].activated){
					// A move unlocks once hero.level / 2, using integer division, reaches its
					// level; level 5 gives 2. It then stays unlocked.
					if((hero.level / 2) >= exitMoves[i].availableAtLevel){
						exitMoves[i].activated = true;
					}
					else{
						continue;
					}
				}
				if(Input.GetButtonDown(exitMoves[i].button.ToString().ToLower())){
					// A move is accepted in its own state; a PRE_HIT move is also accepted during
					// HIT.
					if(currentState == exitMoves[i].state || (currentState == HeroAttackState.HIT && exitMoves[i].state == HeroAttackState.PRE_HIT)){
						// A buffered move waits for POST_HIT below, while an instant move switches
						// at once and ends this frame's work.
						if(exitMoves[i].type == CancelationType.BUFFERED){
							bufferedAttack = exitMoves[i].attack;
							ActionEngine.instance.hero.currentLevelAtack = exitMoves[i].availableAtLevel;
							break;
						}
						else if(exitMoves[i].type == CancelationType.INSTANT){
							nextAttack = exitMoves[i].attack;
							hero.currentBehavior = nextAttack;
							this.Deactivate();
							hero.currentBehavior.enabled = true;
							ActionEngine.instance.hero.currentLevelAtack = exitMoves[i].availableAtLevel;
							ActionEngine.instance.hero.currentComboNumber ++;
							return;
						}
					}
				}
			}
		}
		
		// A buffered move wins over the end-of-clip check.
		if(bufferedAttack != null && currentState == HeroAttackState.POST_HIT){
			nextAttack = bufferedAttack;
			hero.currentBehavior = nextAttack;
			this.Deactivate();
			hero.currentBehavior.enabled = true;
			ActionEngine.instance.hero.currentComboNumber ++;
			return;
		}else if(hero.animation[animationClip.name].normalizedTime >= endAnimationNormalized){
			hero.ChangeAction(HeroAction.IDLE);
			ActionEngine.instance.hero.currentLevelAtack = 0;
			this.Deactivate();
			return;
		}
		else{
			// From 20 frames past the hit window, movement input cancels into RUN; with
			// endHitFrame 20 that starts at frame 41.
			if(currentFrame > endHitFrame + 20){
				if(Input.GetAxisRaw("Horizontal")!=0 || Input.GetAxisRaw("Vertical")!=0){
				hero.ChangeAction(HeroAction.RUN);
				ActionEngine.instance.hero.currentLevelAtack = 0;
				this.Deactivate();
				}
			}
		}
		// For ground hits the effect spawns once, after frameToParticles, at hitGroundOther or
		// else the first hit box. Other attacks spawn it at the contact point in HitBoxCollision.
		if(hitOnGround){//Creates the hit ground particle.
			if(currentFrame > frameToParticles)
				if(!showParticles){
					if(hitEffect != null){
						Instantiate(hitEffect, hitGroundOther == null ? hitBoxes[0].transform.position : hitGroundOther.position , Quaternion.identity);
						showParticles = true;
                    }
                }
		}

		// Each entry plays once per use after its frame, with a freshly picked random clip.
		for (int i = 0; i < audios.Length; i++) {
			if(currentFrame > audios[i].frameTime 
				&& !audios[i].played 
				&& !audios[i].audioSource.isPlaying
				&& audios[i].clip.Length > 0
				) {
				audios[i].played = true;
				audios[i].audioSource.clip = audios[i].clip[Random.Range(0, audios[i].clip.Length)];
				audios[i].audioSource.Play();
			}
		}
	}
	
	public override void Deactivate () {
		base.Deactivate();
        // Clearing currentAttack unlinks the hit boxes until OnEnable links them again.
        for (int i = 0; i < hitBoxes.Length; i++) {
            hitBoxes[i].gameObject.active = false;
            hitBoxes[i].currentAttack = null;
		}
	}
	
	/// <summary>
	/// Deals power damage, counts a combo hit and optionally shakes the camera.
	/// </summary>
	public void HitBoxCollision(BasicEnemy p_enemy, HeroHitBox p_box, Vector3 p_hitPosition){
		if(p_enemy == null) //The enemy may already be destroyed.
			return;
		p_enemy.Damage(power);
		ActionEngine.instance.comboManager.Hit();
		if(shakeCamera)
			ActionEngine.instance.gamePlayCamera.Shake(shakeAmount, shakeTimes, positionShake);
		if(!hitOnGround){
			if(hitEffect != null){
				Instantiate(hitEffect, p_hitPosition, Quaternion.identity);
			}
		}
		
    }
}
