/*
 * An idle state plays the idle clip while the hero stands still. It switches to RUN as soon as
 * groundMovement is non-zero. FixedUpdate passes camera-relative input to hero.Move at unit
 * length.
 */
using UnityEngine;

[AddComponentMenu("Hero/Behaviors/Idle")]
public class HeroIdle : HeroBehavior 
{
	public override void Start()
	{
		base.Start();	
		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void Update () 
	{
		if (hero.groundMovement != Vector3.zero)
		{
			hero.ChangeAction(HeroAction.RUN);
			Deactivate ();
		}
		else
		{
			hero.animation.CrossFade(animationClip.name);
		}
	}
	
	public override void FixedUpdate()
	{
		Vector3 move = ActionEngine.instance.gamePlayCamera.transform.TransformDirection(new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")));
		// Normalizing gives diagonal input the same length as straight input, and zero input stays
		// zero.
		hero.Move(move.normalized);
	}
}
