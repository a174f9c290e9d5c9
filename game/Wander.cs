/*
 * A GoTo variant that cross-fades to its clip every frame. After wanderRate seconds, or once the
 * hero comes within actionRadius, it switches the enemy to CHASE.
 */
using UnityEngine;

[System.Serializable]
public class Wander : GoTo
{
	private float elapsedTime;
	private bool choosedPoint;
	public float wanderRate;
	private float oldEntitySpeed;

	public override void Start ()
	{
		base.Start ();
		entity.animation[animationClip.name].speed = 1.5f;	
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		elapsedTime = 0;
		// The speed saved at enable is restored when the wander ends, so changes made during it do
		// not carry over.
		oldEntitySpeed = speed;
	}

	public override void Update ()
	{
		elapsedTime += Time.deltaTime;
		entity.animation.CrossFade(animationClip.name);
		base.Update ();
		float dist = XMath.XZDistance(ActionEngine.instance.environment.heroPosition, entity.transform.position);
		if (elapsedTime > wanderRate || dist < entity.actionRadius) {
			speed = oldEntitySpeed;
			entity.ChangeIntention(EnemyActions.CHASE);
		}
	}
}
