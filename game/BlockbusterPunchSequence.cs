/*
 * Punch-sequence attack. It restarts its clip with a light camera shake, turns to face the hero on
 * each update, and returns to CHASE once the clip passes normalizedEndTime.
 */
using UnityEngine;
using com.branevia.system;

public class BlockbusterPunchSequence : EnemyAttack 
{
    public override void OnEnable()
    {
        base.OnEnable();

        entity.animation[animationClip.name].time = 0;
        entity.animation.CrossFade(animationClip.name);

        ActionEngine.instance.gamePlayCamera.Shake(1f, 4, 0.2f, 0.01f);
    }

    public override void Update()
    {
        base.Update();

        if (entity.animation[animationClip.name].normalizedTime > normalizedEndTime)
        {
            entity.ChangeIntention(EnemyActions.CHASE);
        }
        entity.transform.forward = ActionEngine.instance.hero.transform.position - entity.transform.position;
    }

    public override void HitBoxCollision(Hero p_hero, EnemyHitBox p_box)
    {
        base.HitBoxCollision(p_hero, p_box);

        // Damage lands 0.12 s after hitbox contact. One hit effect spawns per entry in particles,
        // one unit above the hero.
        Timer.TimedFunction(0.12f, delegate 
        {
            p_hero.Damage(power, EnemyHitType.NORMAL);

            for (int i = 0; i < particles.Length; i++)
            {
                if (hitEffect != null)
                {
                    Instantiate(hitEffect, p_hero.transform.position + Vector3.up, Quaternion.identity);
                }
            }
        });
    }
}
