/*
 * Switches to ATTACK on each update, except after an attack with the boss outside the attack area,
 * when it switches to CHASE and clears alreadyAttacked.
 */
using UnityEngine;

public class AgregorSurround : EnemyBehavior 
{
    private bool alreadyAttacked;

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void Update()
    {
        base.Update();

        if (!entity.insideAttackArea && alreadyAttacked)
        {
            entity.ChangeIntention(EnemyActions.CHASE);
            alreadyAttacked = false;
        }
        else
        {
            entity.ChangeIntention(EnemyActions.ATTACK);
            alreadyAttacked = true;
        }
    }
}
