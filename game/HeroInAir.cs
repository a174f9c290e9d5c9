/*
 * An airborne state cross-fades into its clip on entry and switches to LAND once the hero is
 * grounded. Each physics step it moves the hero by camera-relative input times speed and turns it
 * toward its ground movement.
 */
using UnityEngine;

public class HeroInAir : HeroBehavior
{
	public float speed;
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		hero.animation.CrossFade(animationClip.name);
	}
	
	public override void Update () 
	{
		base.Update();
		
		if (hero.isGrounded)
		{
			hero.ChangeAction(HeroAction.LAND);
		}
	}
	
	public override void FixedUpdate()
	{
		base.FixedUpdate();
		
		Vector3 move = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		hero.Move(move.normalized * speed);
		
		if(hero.isMoving)
			hero.transform.rotation = Quaternion.Slerp(hero.transform.rotation, Quaternion.LookRotation(hero.groundMovement), 10f * Time.deltaTime);		
	}
}
