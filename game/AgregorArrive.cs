/*
 * Drops the boss into the arena and plays its landing. OnEnable puts the body 10 units above a
 * random boss arrival point, with physics on and a downward velocity, shows the get-ready banner,
 * disables the level manager and fades the gameplay track. Update plays the falling clip until the
 * body is grounded, then the landing clip, and switches to CHASE when that clip ends.
 */
using UnityEngine;

public class AgregorArrive : EnemyBehavior 
{
    private Vector3 arrivePosition;

    public AnimationClip arrivingClip;

    private bool arrived = false;

    public GameObject arriveEffect;

    private AudioSource[] sources;

    public override void OnEnable()
    {
        base.OnEnable();

        sources = GetComponents<AudioSource>();

        arrived = false;

        entity.transform.position = ActionEngine.instance.bossArrivePositions[Random.Range(0, ActionEngine.instance.bossArrivePositions.Length)].position
            + Vector3.up * 10;
        
        entity.isKinematic = false;

        entity.velocity = -Vector3.up;
        entity.collider.isTrigger = false;
        entity.isGrounded = false;

        GUIManager.getReadyAgreggor.Show();

        LevelManager.instance.Disable();
        sources[1].Play();
        ActionEngine.instance.gamePlayTrack.Fade(0, 1);
    }

    public override void Update()
    {
        base.Update();

        entity.animation.CrossFade(animationClip.name);

        if (entity.isGrounded)
        {
            entity.animation.CrossFade(arrivingClip.name);

            // OnEnable resets arrived, so the shake, the effect and sources[0] fire once per
            // arrival rather than on every grounded frame; sources needs at least two AudioSource
            // components.
            if (!arrived)
            {
                arrived = true;

                ActionEngine.instance.gamePlayCamera.Shake(2f, 20, 0.7f);
                Instantiate(arriveEffect, entity.transform.position, Quaternion.identity);
                sources[0].Play();
            }

            if (entity.animation[arrivingClip.name].normalizedTime >= 1)
            {
                entity.ChangeIntention(EnemyActions.CHASE);
            }
        }
    }

}
