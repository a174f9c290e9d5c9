/*
 * Enemy-side behavior that finds its BasicEnemy on the root when enabled and sets its clip's
 * playback speed at Start.
 */
using UnityEngine;

public class EnemyBehavior : CharacterBehavior
{
	public BasicEnemy entity;
	public EnemyActions action;
	public float normalizedEndTime = .99f;
	
	public override void Start ()
	{
		base.Start ();
		// A zero or negative animationSpeed leaves the clip's speed unchanged.
		if (animationSpeed > 0 && animationClip != null) {
			entity.animation[animationClip.name].speed = animationSpeed;
		}
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		if (entity == null) {
			entity = transform.root.GetComponent<BasicEnemy>();
		}
	}
}
