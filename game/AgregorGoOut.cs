/*
 * Lifts the defeated boss out of the arena. OnEnable restores energy, makes the body a kinematic
 * trigger, fades the gameplay track, re-enables the level manager and shows the defeated banner;
 * LateUpdate raises it 10 units per second until y passes 20, then switches to WAIT.
 */
using UnityEngine;

public class AgregorGoOut : EnemyBehavior 
{
    public override void OnEnable()
    {
        base.OnEnable();

        entity.energy = 10;
        entity.collider.isTrigger = true;
        entity.isKinematic = true;

        ActionEngine.instance.gamePlayTrack.Fade(0.5f, 1);

        LevelManager.instance.Enable();

        GUIManager.agreggorDefeated.Show();
    }

    public override void LateUpdate()
    {
        base.Update();

        if (entity.transform.position.y > 20)
            entity.ChangeIntention(EnemyActions.WAIT);
        else
            entity.transform.position += Vector3.up * 10 * Time.deltaTime;

        entity.animation.CrossFade(animationClip.name);
    }

    public void OnDisable()
    {
        entity.transform.position = new Vector3(100, 100, 100);
    }
}
