/*
 * A jump state rewinds the clip and calls hero.Jump when enabled. Update waits for the hero to
 * leave the ground, then goes to LAND on the first grounded frame after that, or to IN_AIR when
 * the clip finishes. FixedUpdate steers the hero with camera-relative input times speed, as in
 * HeroInAir.
 */
using UnityEngine;

[AddComponentMenu("Hero/Behaviors/Jump")]
public class HeroJump : HeroBehavior
{
	public float speed;
	
	private bool jumped;
	private bool outOfTheGround;
	
	public override void Start()
	{
		base.Start();

		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		hero.animation[animationClip.name].time = 0;
		// Resetting the flag makes each new jump wait for takeoff again.
		outOfTheGround = false;
		
		hero.Jump();
	}
	
	public override void Update () 
	{
		base.Update();

		// The first airborne frame only records takeoff. Landing requires outOfTheGround, so
		// grounded frames before takeoff cannot end the jump.
		if(hero.isGrounded == false && outOfTheGround == false)
		{
			outOfTheGround = true;
			return;
		}
		
		hero.animation.CrossFade(animationClip.name, 0.1f);
		
		if(hero.isGrounded == true && outOfTheGround == true)
		{
			outOfTheGround = false;
			Deactivate();
			hero.ChangeAction(HeroAction.LAND);
		}
		else if( hero.animation[animationClip.name].normalizedTime >= 1f ) 
		{
			outOfTheGround = false;
			hero.ChangeAction(HeroAction.IN_AIR);
		}
	}
	
	public override void FixedUpdate()
	{		
		Vector3 move = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		hero.Move(move.normalized * speed);
		
		if(hero.isMoving)
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);		
	}
}
