/*
 * Hero-side behavior that finds its Hero on the root when enabled; its update methods just call
 * CharacterBehavior's.
 */
using UnityEngine;

public class HeroBehavior : CharacterBehavior
{
	public Hero hero;
	public HeroAction action;
	public float endAnimationNormalized = .99f;
	
	public override void Start ()
	{
		base.Start ();
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		if (hero == null) {
			hero = transform.root.GetComponent<Hero>();
		}
	}
	
	public override void Update ()
	{
		base.Update ();
	}
	
	public override void FixedUpdate ()
	{
		base.FixedUpdate ();
	}
	
	public override void LateUpdate ()
	{
		base.LateUpdate ();
	}
}
