/*
 * A hit box that faces along the hero's forward, flattened onto the ground plane, when it is
 * created. Each physics step it is driven by that direction times speed, and it destroys itself
 * once deathTime runs out. Unlike FireBall, it passes collisions on from its first frame.
 */
using UnityEngine;

public class FireBallAqualad : HeroHitBox
{
	public float deathTime;
	float time;
	public float speed = 15;
	public Vector3 direction;
	
	void Awake()
	{
		// The flattened vector is not normalized, so a tilted hero forward gives a shorter
		// direction and a speed below the set value.
		transform.forward = new Vector3(ActionEngine.instance.hero.transform.forward.x, -0f, ActionEngine.instance.hero.transform.forward.z);		
		direction = new Vector3(ActionEngine.instance.hero.transform.forward.x, -0f, ActionEngine.instance.hero.transform.forward.z);
	}
	public void FixedUpdate ()
	{
		rigidbody.velocity = direction*speed;
	}
	
	public void Update ()
	{
		if (deathTime <= 0) {
			Destroy (gameObject);
		}
		deathTime -= Time.deltaTime;
		time += Time.deltaTime;
	}
	
	private void OnCollisionEnter (Collision p_collision)
	{
		base.OnCollisionEnter (p_collision);
	}
	
	private void OnTriggerEnter (Collider p_collider)
	{
		base.OnTriggerEnter (p_collider);
	}	
}
