/*
 * Slap attack. It restarts its clip with a light camera shake and returns to CHASE once the clip
 * passes normalizedEndTime; hits go through the EnemyAttack base.
 */
using UnityEngine;

public class BlockbusterSlap : EnemyAttack 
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
    }
}
