/*
 * Foot-stomp attack. OnEnable restarts its clip from zero and stops movement. Update returns to
 * CHASE once the clip passes normalizedEndTime and shakes the camera when currentFrame passes 14.
 * cameraShaked is cleared on each enable, so each stomp shakes once.
 */
using UnityEngine;

public class BlockbusterFootStomp : EnemyAttack
{
    [HideInInspector]
    public bool cameraShaked = false;

    public override void OnEnable()
    {
        base.OnEnable();

        entity.animation[animationClip.name].time = 0;
        entity.animation.CrossFade(animationClip.name);
        entity.Move(entity.transform.forward * 0f);

        cameraShaked = false;
    }

    public override void Update()
    {
        base.Update();

        if (entity.animation[animationClip.name].normalizedTime > normalizedEndTime)
        {
            entity.ChangeIntention(EnemyActions.CHASE);
        }

        if (currentFrame > 14 && !cameraShaked)
        {
            ActionEngine.instance.gamePlayCamera.Shake(6f, 12, 0.3f, 0.03f);
            cameraShaked = true;
        }

    }
}
