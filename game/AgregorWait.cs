/*
 * Keeps the boss idle at energy 10 until total killed enemies is a positive multiple of 35 (35,
 * 70…), then switches to ARRIVE.
 */
using UnityEngine;

public class AgregorWait : EnemyBehavior 
{
    public override void OnEnable()
    {
        base.OnEnable();

        entity.energy = 10;
    }

    public override void Update()
    {
        base.Update();

        if (LevelManager.instance.totalKilledEnemies % 35 == 0 && LevelManager.instance.totalKilledEnemies > 0)
            entity.ChangeIntention(EnemyActions.ARRIVE);
    }
}
