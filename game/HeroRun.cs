/*
 * A running state loops the run sound while enabled. Each frame it moves the hero by flattened
 * camera-relative input times speed and turns it toward its ground movement. It returns to IDLE
 * when groundMovement is zero, and does nothing while the engine is paused.
 */
using UnityEngine;

[AddComponentMenu("Hero/Behaviors/Run")]
public class HeroRun : HeroBehavior 
{
	public float speed;
		
	public override void Start()
	{
		base.Start();
		
		hero.animation[animationClip.name].speed = animationSpeed;
		audio.loop = true;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		audio.Play();
	}
	
	public void OnDisable()
	{
		// The guard calls Stop only while the AudioSource still exists.
		if(audio)
			audio.Stop();
	}
	
	public override void Update () 
	{
		if (ActionEngine.instance.isPaused)
			return;
		
		if (hero.groundMovement == Vector3.zero)
		{
			hero.ChangeAction(HeroAction.IDLE);
			Deactivate();
		}
		else
		{					
			Vector3 move = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
			// Clearing y keeps camera pitch from tilting movement up or down, and normalizing then
			// restores unit length before scaling by speed.
			move.y = 0f;
			hero.Move(move.normalized * speed);
			
			if(hero.isMoving)
				hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);		
			
			hero.animation.CrossFade(animationClip.name);
		}
	}
}
