/*
 * Chooses the hit clip before the base EnemyHitted setup runs: clips[0] for BRACO_DIR, clips[1]
 * for BRACO_ESQ, and a random entry otherwise.
 */
using UnityEngine;

public class BlockbusterHit : EnemyHitted
{
    public AnimationClip[] clips;

    public override void OnEnable()
    {
        switch (HeroHitBox.staticBodyPart)
        {
            case BodyPart.BRACO_DIR: animationClip = clips[0]; break;
            case BodyPart.BRACO_ESQ: animationClip = clips[1]; break;
            default: animationClip = clips[Random.Range(0, clips.Length)]; break;
        }

        base.OnEnable();
    }
}
