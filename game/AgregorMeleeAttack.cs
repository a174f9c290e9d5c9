/*
 * Melee attack that keeps the boss within 10% of attackDistance before striking. Inside that band,
 * or once a strike has begun, the attack clip runs through the base update. When its normalized
 * time passes 0.99 the boss returns to CHASE and gets this attack's delay.
 */
using UnityEngine;

public class AgregorMeleeAttack : EnemyAttack 
{
    public float attackDistance;

    private bool attacking = false;

    public AnimationClip approachAnimation;

    public override void OnEnable()
    {
        base.OnEnable();

        attacking = false;
    }

    public override void Update()
    {
        // Example: attackDistance 4 gives a band from 3.6 to 4.4. Once set, attacking holds this
        // branch, so the strike finishes even if the hero leaves the band.
        if ((entity.distanceToTarget < attackDistance * 1.1f &&
            entity.distanceToTarget > attackDistance * 0.9f) ||
            attacking)
        {
            if (entity.animation[animationClip.name].normalizedTime > 0.99f)
            {
                entity.ChangeIntention(EnemyActions.CHASE);
                entity.attackDelay = attackDelay;
            }
            else
            {
                base.Update();
                attacking = true;
            }
        }
        else
        {
            // Outside the band it turns smoothly toward the hero on the ground plane and steps
            // forward, or back when the hero is nearer than the band.
            entity.animation.CrossFade(approachAnimation.name);

            Vector3 dir = ActionEngine.instance.environment.heroPosition - entity.transform.position;
            dir.y = 0;

            entity.transform.rotation = Quaternion.Lerp(entity.transform.rotation, Quaternion.LookRotation(dir), 8 * Time.deltaTime);
            entity.Move(entity.distanceToTarget < attackDistance * 0.9f ? -entity.transform.forward : entity.transform.forward);
        }

    }
}
