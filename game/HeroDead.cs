/*
 * Plays the death animation from 0.05 s and keeps the hero in place by moving it by zero each
 * frame.
 */
using UnityEngine;

public class HeroDead : HeroBehavior {
	public AudioAttack audio;
	
	public override void Start () {
		base.Start();
		hero.animation[animationClip.name].speed = animationSpeed;
		
	}
	public override void OnEnable () {
		base.OnEnable();
		hero.animation[animationClip.name].time = .05f;
	}
	
	public override void Update () {
		base.Update();
		hero.animation.CrossFade(animationClip.name);
		hero.Move(Vector3.zero);
	}
}
