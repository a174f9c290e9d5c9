/*
 * Idle state that only cross-fades to its clip on enable.
 */
using UnityEngine;

[System.Serializable]
public class BlockbusterIdle : EnemyBehavior
{
    public override void OnEnable()
    {
        base.OnEnable();

        entity.animation.CrossFade(animationClip.name);
    }
}
