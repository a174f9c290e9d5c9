/*
 * Jump-smash attack. OnEnable restarts its clip and stops movement. Update returns to CHASE past
 * normalizedEndTime and shakes the camera once when currentFrame passes 14. cameraShaked is
 * cleared on every enable.
 */
using UnityEngine;
using com.branevia.system;

public class BlockbusterJumpSmash : EnemyAttack 
{
    [HideInInspector]
    public bool cameraShaked = false;

    public override void OnEnable()
    {
        base.OnEnable();

        entity.animation[animationClip.name].time = 0;
        entity.animation.CrossFade(animationClip.name);
        entity.Move(Vector3.zero);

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
