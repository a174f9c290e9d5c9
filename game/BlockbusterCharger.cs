using UnityEngine;

[System.Serializable]
public class BlockbusterCharger : EnemyAttack
{
    private CharacterController _controller;

    private Vector3 _oldPosition;
    private Vector3 _entityForward;
    private float _oldFixedTime;

    public float speed;

    public override void OnEnable()
    {
        base.OnEnable();

        // Aims once, at the hero's position when the charge starts; the direction is not changed
        // during the charge.
        entity.transform.forward = ActionEngine.instance.hero.transform.position - entity.transform.position;
        entity.Move(entity.transform.forward * speed);
        entity.animation.CrossFade(animationClip.name);

        // A far sentinel, so the first frame's distance check cannot count as stopped.
        _oldPosition = Vector3.one * 1000;
    }

    public override void Update()
    {
        base.Update();

        // The body moves only in physics steps, so only a frame that had one is measured.
        if (Time.fixedTime == _oldFixedTime)
            return;
        _oldFixedTime = Time.fixedTime;

        // Moving less than 0.04 units in a physics step counts as blocked, and the boss becomes
        // stunned.
        if (Vector3.Distance(entity.transform.position, _oldPosition) < 0.04f)
        {
            entity.ChangeIntention(EnemyActions.STUN);
        }

        _oldPosition = entity.transform.position;
    }

    public override void HitBoxCollision(Hero p_hero, EnemyHitBox p_box)
    {
        p_hero.Damage(power, EnemyHitType.CHARGER);

        if (hitEffect != null)
        {
			Instantiate(hitEffect, p_hero.transform.position + Vector3.up, Quaternion.identity);
        }

        // A charge that hits the hero ends at once in CHARGER_HIT instead of running until it is
        // blocked.
        entity.ChangeIntention(EnemyActions.CHARGER_HIT);
    }
}
