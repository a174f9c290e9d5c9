/*
 * A hit reaction stops the hero, rewinds the hit clip and cross-fades into it each frame. When the
 * clip reaches endAnimationNormalized, it returns the hero to IDLE.
 */
using UnityEngine;

public class HeroHit : HeroBehavior 
{
	public override void Start()
	{
		hero.animation[animationClip.name].speed = animationSpeed;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();

		hero.movement = Vector3.zero;
		
		// Rewinding makes a repeated hit replay the clip from its start.
		hero.animation[animationClip.name].time = 0;
	}
	
	public override void Update () 
	{
		hero.animation.CrossFade(animationClip.name, 0.1f);
		if( hero.animation[animationClip.name].normalizedTime >= endAnimationNormalized )
		{
			hero.ChangeAction(HeroAction.IDLE);
		}
	}
}
