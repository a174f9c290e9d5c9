/*
 * A landing state rewinds and plays the land clip and plays the land sound once on entry. Update
 * goes to IDLE when the clip ends, or to RUN whenever any movement input is held.
 */
using UnityEngine;

public class HeroLand : HeroBehavior 
{
	public AudioClip landAudio;	
	
	public override void Start()
	{
		base.Start();
		hero.animation[animationClip.name].speed = 1.5f;
	}
	
	public override void OnEnable()
	{
		base.OnEnable();
		hero.animation[animationClip.name].time = 0;
		hero.animation.CrossFade(animationClip.name);
		
		audio.PlayOneShot(landAudio, 1f);
	}
	
	public override void Update ()
	{
		base.Update();
	
		if (hero.animation[animationClip.name].normalizedTime >= 1f)
		{
			hero.ChangeAction(HeroAction.IDLE);
		}
		
		Vector3 move = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
		
		// This check comes after the IDLE switch, so input held on the clip's last frame makes RUN
		// the final request.
		if(move != Vector3.zero)
		{
			hero.ChangeAction(HeroAction.RUN);
		}
	}
}
