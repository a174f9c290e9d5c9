/*
 * Dodges along hero.evadeDirection at a fixed speed while facing that way. On enable it restarts
 * the clip, plays its audio, turns the emitters on and schedules each particle spawn on a timer.
 * At 80% of the clip it returns to IDLE and turns the emitters off.
 */
using UnityEngine;

[System.Serializable]
public class ParticleEvade {
	public GameObject particle;
	public float timeToShow;
	public Transform transfPosition;
}

public class HeroEvade : HeroBehavior {
	
	public ParticleEvade[] particles;
	public float speed;
	public ParticleEmitter[] emiters;
	
	public override void Start () {
		base.Start();
		hero.animation[animationClip.name].speed = animationSpeed;
		referenceAnimation[animationClip.name].speed = animationSpeed;
		
	}
	public override void OnEnable () {
		base.OnEnable();
		hero.animation[animationClip.name].time = .05f;
		this.audio.Play();
		for(int i = 0; i < emiters.Length; i ++){
			emiters[i].emit = true;
		}
		for(int i = 0; i < particles.Length; i ++){
			// Each delayed callback needs its own copy, because the loop variable is shared across
			// iterations.
			int index = i;
			com.branevia.system.Timer.TimedFunction(particles[index].timeToShow, delegate() {
				Instantiate(particles[index].particle, particles[index].transfPosition.position, Quaternion.identity);
			});
		}
	}
	public override void Update () {
		base.Update();
		hero.animation.CrossFade(animationClip.name);
		hero.Move(hero.evadeDirection * speed);
		hero.transform.rotation = Quaternion.LookRotation(hero.evadeDirection);
		if(hero.animation[animationClip.name].normalizedTime >= 0.8f){
			hero.ChangeAction(HeroAction.IDLE);
			for(int i = 0; i < emiters.Length; i ++){
				emiters[i].emit = false;
			}
		}
	}
}
