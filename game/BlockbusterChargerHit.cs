/*
 * Recovery state after the charge hits the hero. Awake gives each AudioAttack entry its own
 * AudioSource. OnEnable restarts the clip, stops movement, shakes the camera and schedules each
 * entry to play a random clip after its frameTime. Update returns to CHASE once the clip passes
 * normalizedEndTime.
 */
using UnityEngine;
using com.branevia.system;

public class BlockbusterChargerHit : EnemyBehavior 
{
    public AudioAttack[] audios;

    void Awake()
    {
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].audioSource = gameObject.AddComponent<AudioSource>();
            audios[i].audioSource.playOnAwake = false;
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        entity.animation[animationClip.name].time = 0;
        entity.animation.CrossFade(animationClip.name);
        entity.Move(entity.transform.forward * 0);

        ActionEngine.instance.gamePlayCamera.Shake(2.6f, 16, 0.2f, 0.02f);

        for (int i = 0; i < audios.Length; i++)
        {
            // Copying the loop index gives each delegate its own entry, not the loop variable's
            // final value.
            int index = i;
            Timer.TimedFunction(audios[index].frameTime, delegate
            {
                audios[index].audioSource.clip = audios[index].clip[Random.Range(0, audios[index].clip.Length)];
                audios[index].audioSource.Play();
            });
        }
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
