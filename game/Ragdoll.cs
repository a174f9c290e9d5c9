/*
 * Launches a ragdoll using the hero's current attack settings. Start sets a velocity along the
 * hero's forward plus an upward part. It also adds an impulse at the hero's hit position that
 * pushes away from the hero and upward, all scaled by _baseForce. Awake gives each AudioHit its
 * own AudioSource, and Start has each one play a random clip after its delay. After five seconds,
 * the ragdoll is destroyed and deathEffect appears where it was.
 */
using UnityEngine;

[System.Serializable]
public class RagdollForce
{
	public float force;
	public float velocity;
	public float upForce;
	
	public RagdollForce (float p_force, float p_velocity, float p_upForce)
	{
		force = p_force;
		velocity = p_velocity;
		upForce = p_upForce;
	}
}

public class Ragdoll : MonoBehaviour
{
	public GameObject deathEffect;
	public Animation animationMesh;
	float timer = 5;
	public float _baseForce = .001f;
	public GameObject[] collidersRagdoll;
	public AudioHit[] audios;
	
	private void Awake(){
		for (int i = 0; i < audios.Length; i++) {
			audios[i].audioSource = gameObject.AddComponent<AudioSource>();
			audios[i].audioSource.playOnAwake = false;
		}
	}
	
	void Start ()
	{
		rigidbody.velocity = ActionEngine.instance.hero.transform.forward.normalized * ActionEngine.instance.hero.currentAttack.ragdollForce.velocity * _baseForce + Vector3.up * ActionEngine.instance.hero.currentAttack.ragdollForce.upForce * _baseForce;
		rigidbody.AddForceAtPosition(((transform.position - ActionEngine.instance.environment.heroPosition).normalized + Vector3.up) * ActionEngine.instance.hero.currentAttack.ragdollForce.force * _baseForce, HeroHitBox.heroHitPosition, ForceMode.Impulse);
		
		for (int i = 0; i < audios.Length; i++) {
			// Copying i gives each delegate its own index. The for loop shares a single variable,
			// so capturing i directly would leave every delegate seeing audios.Length once the
			// loop ends.
			int index = i;
			com.branevia.system.Timer.TimedFunction(audios[index].timeToPlay, delegate {
				audios[index].audioSource.clip = audios[index].clip[Random.Range(0, audios[index].clip.Length)];
				audios[index].audioSource.Play();
			});
		}		
	}
	
	void Update ()
	{
		if (timer <= 0) {
			Destroy (gameObject);
			Instantiate (deathEffect, transform.position, Quaternion.identity);
		}
		timer -= Time.deltaTime;
	}
}
