/*
 * A hit box that destroys itself once deathTime runs out and ignores collisions during its first
 * 0.3 seconds.
 */
using UnityEngine;

public class FireBall : HeroHitBox
{
	public float deathTime;
	float time;
	public float speed = 15;
	public Vector3 direction;

	public void FixedUpdate ()
	{
	}
	
	public void Update ()
	{
		// Destroy takes effect at the end of the frame, so both timers still advance this frame.
		if (deathTime <= 0) {
			Destroy (gameObject);
		}
		deathTime -= Time.deltaTime;
		time += Time.deltaTime;
	}
	
	private void OnCollisionEnter (Collision p_collision)
	{
		if (time > .3f) {
			base.OnCollisionEnter (p_collision);
		}
	}
	
	private void OnTriggerEnter (Collider p_collider)
	{
		if (time > .3f) {
			base.OnTriggerEnter (p_collider);
		}
	}
}
