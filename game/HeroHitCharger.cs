/*
 * A hit reaction stops the hero, cross-fades into the hit clip and shakes the gameplay camera. It
 * tweens the hero's forward toward the blockbuster and turns on two foot smoke emitters. A timed
 * callback switches the smoke off after timeToDisableFumaca. Update returns the hero to IDLE once
 * the clip reaches endAnimationNormalized.
 */
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using UnityEngine;

public class HeroHitCharger : HeroBehavior {
    public GameObject[] fumacaPe;
    public float timeToDisableFumaca;
    
    public override void Start() {
        hero.animation[animationClip.name].speed = animationSpeed;
    }
    
    public override void OnEnable() {
        base.OnEnable();
        hero.movement = Vector3.zero;
        hero.animation.CrossFade(animationClip.name);
        ActionEngine.instance.gamePlayCamera.Shake(1.5f, 20, 0.3f);
        ByteTween.Add(ActionEngine.instance.hero.transform, "forward", ActionEngine.instance.blockbuster.transform.position - ActionEngine.instance.hero.transform.position, 1, 0, CubicEase.Out);
        // fumacaPe must hold at least two objects with particle emitters, and only the first two
        // are used.
        fumacaPe[0].particleEmitter.emit = true;
        fumacaPe[1].particleEmitter.emit = true;
        Timer.TimedFunction(timeToDisableFumaca, delegate {
            fumacaPe[0].particleEmitter.emit = false;
            fumacaPe[1].particleEmitter.emit = false;
        });
    }
    
    public override void Update() {
        base.Update();
        if (hero.animation[animationClip.name].normalizedTime >= endAnimationNormalized) {
            hero.ChangeAction(HeroAction.IDLE);
        }
    }
}
