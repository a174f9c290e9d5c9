/*
 * Extends HeroAttack to throw projectiles; frames are turned into seconds by dividing by 60. Each
 * FireAttack entry spawns its projectile at showFrame, which then follows throwDummyObject, moved
 * by throwAnimationObject playing the same clip. At throwFrame the entry aims at the nearest valid
 * enemy and freezes the hero's rotation. The rotation is reapplied after base.Update, overriding
 * the input steering there.
 */
using UnityEngine;

[System.Serializable]
public class FireAttack {
	public GameObject projectile;
	public int showFrame;
	public int throwFrame;
	public Transform startPoint;
	public bool showed;
	public bool launched;
}
public class HeroFireAttack : HeroAttack {
	public FireAttack[] fireAttacks;
	public float autoAimRange;
	public float maxAngle;
	public Transform throwAnimationObject;
	public Transform throwDummyObject;
	public Transform fireBallTrasnf;
	private Quaternion rotationInit;
	private FireBall fireBall;
	private Collider nearEnemy;
	public ParticleAttack[] particles;
	private Quaternion heroRotation;

	public override void OnEnable(){
		base.OnEnable();
		for(int i = 0; i < fireAttacks.Length; i ++){
			fireAttacks[i].launched = false;
			fireAttacks[i].showed = false;
		}
		hero.movement = Vector3.zero;
		throwAnimationObject.animation.Stop();
		throwAnimationObject.animation.Play(animationClip.name);
		fireBallTrasnf = null;
		nearEnemy = new Collider();
		for (int i = 0; i < particles.Length; i++) {
			particles[i].particleShowed = false;
		}
		heroRotation = Quaternion.identity;
	}
	
	public override void Update () {
		base.Update();
		// Identity means no throw has been aimed yet in this use.
		if (heroRotation != Quaternion.identity)
			ActionEngine.instance.hero.transform.rotation = heroRotation;
		// The projectile sticks to the animated dummy each frame.
		if(fireBallTrasnf != null){
			fireBallTrasnf.position = throwDummyObject.position;
			fireBallTrasnf.rotation = throwDummyObject.rotation;
			fireBallTrasnf.gameObject.active = true;
		}
		for(int i = 0; i < fireAttacks.Length; i ++){
			// For example, showFrame 30 means 0.5 s of clip time.
			if(hero.animation[animationClip.name].time > fireAttacks[i].showFrame / 60f && !fireAttacks[i].showed){
				fireAttacks[i].showed = true;
				fireBall = (Instantiate(fireAttacks[i].projectile, fireAttacks[i].startPoint.position, hero.transform.rotation) as GameObject).GetComponent<FireBall>();
				fireBallTrasnf = fireBall.transform;
				// Aligning the throw object with the model makes the dummy's path start at the
				// hero.
				throwAnimationObject.transform.position = ActionEngine.instance.hero.model.transform.position;
				throwAnimationObject.transform.rotation = ActionEngine.instance.hero.model.transform.rotation;
				fireBall.gameObject.active = true;
				fireBall.transform.localScale = Vector3.one;
				fireBall.transform.localPosition = Vector3.zero;
				fireBall.transform.localRotation = Quaternion.identity;
				fireBall.currentAttack = this;
            }
			if(hero.animation[animationClip.name].time > fireAttacks[i].throwFrame / 60f && !fireAttacks[i].launched){
				fireAttacks[i].launched = true;
				
				// Candidates must be tagged "Enemy", lie within maxAngle of the hero's forward
				// direction and have no Ragdoll; the closest one is kept.
				Collider[] colliders = Physics.OverlapSphere(hero.transform.position, autoAimRange);
				if(colliders != null && colliders.Length > 0){
					for(int j = 0; j < colliders.Length; j ++){
						if(colliders[j].tag == "Enemy"){
							if(Vector3.Angle(colliders[j].transform.position - hero.transform.position, hero.transform.forward) > maxAngle)
								continue;
							if(colliders[j].GetComponent<Ragdoll>())
								continue;
							if(nearEnemy == null){
								nearEnemy = colliders[j];
							}
							if(Vector3.Distance(colliders[j].transform.position, hero.transform.position) < Vector3.Distance(nearEnemy.transform.position, hero.transform.position)){
								nearEnemy = colliders[j];
							}
						}
					}
					if(nearEnemy != null){
						// Turning both the hero and the throw object makes the projectile follow
						// toward the target.
						ActionEngine.instance.hero.transform.forward = nearEnemy.transform.position - hero.transform.position;
						throwAnimationObject.transform.forward = nearEnemy.transform.position - hero.transform.position;
					}
				}
				heroRotation = ActionEngine.instance.hero.transform.rotation;
			}
			// Past frame 78, the projectile is replaced by the hit effect and the sound.
			if (currentFrame > 78 && fireBall != null) {
				Instantiate(hitEffect, fireBall.transform.position, Quaternion.identity);
				audio.Play();
				Destroy(fireBall.gameObject);
				fireBall = null;
			}
			
		}
		// Each particle spawns once per use, after its frame.
		for (int j = 0; j < particles.Length; j++) {
			if (currentFrame > particles[j].frame && !particles[j].particleShowed) {
				particles[j].particleShowed = true;
				Instantiate(particles[j].particle, particles[j].transfPosition.position, Quaternion.identity);
			}
		}
	}
}

[System.Serializable]
public class FireAttackAqualad {
	public GameObject projectile;
	public int frame;
	public Transform startPoint;
	public bool launched;
}
