/*
 * Timed projectile: travelTime counts down each frame, and on reaching zero the grenade turns on
 * its hit box, freezes its rigidbody, spawns the explosion effect and destroys itself. Any
 * collision explodes it early.
 */
using UnityEngine;

public class Grenade : Projectile {
	public float travelTime;
	public EnemyHitBox hitBox;
	public AudioClip[] explosionSounds;
	public GameObject particleExplosion;
	public Transform transfBlobShadow;
	
	bool exploded;
	
	void Start() {
		exploded = false;
	}
	
	public void Update() {
		// The exploded flag keeps this from running twice.
		if (travelTime <= 0 && !exploded) {
			hitBox.gameObject.active = true;
			rigidbody.isKinematic = true;
			exploded = true;
			
			Instantiate(particleExplosion, transform.position, Quaternion.identity);
			
			Destroy(gameObject);
		}
		
		travelTime -= Time.deltaTime;
	}
	
	private void FixedUpdate() {
		// Keeps the blob shadow pointing straight down whatever the grenade's rotation.
		transfBlobShadow.forward = Vector3.down;
	}
	
	void OnCollisionEnter(Collision p_collision) {
		Instantiate(particleExplosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
