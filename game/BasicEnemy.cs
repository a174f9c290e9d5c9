/*
 * Holds an enemy's combat state: its intention, energy, and behaviors keyed by action. Each Update
 * refreshes the flat distance to the hero and the nav area under the enemy, which behaviors can
 * then read. Damage lowers energy and switches the intention to HIT or DEAD. A death is reported
 * to the level manager and may drop a life pickup. Pause and unpause events, subscribed in Start
 * and removed in OnDisable, stop and restart the model's animation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs an intention with the behavior that goes with it.
/// </summary>
[System.Serializable]
public class EnemyBehaviorAction
{
	public EnemyActions intention;
	public CharacterBehavior behavior;
}

public class BasicEnemy : BasePlayer
{
	public GameObject model;
	public EnemyActions intention;
	public EnemyType type;
	public float energy = 1;
	public float actionRadius = 3;
	public float power = 50.0f;
	public float distanceToKeep = 1;
	public float damageRate;
	[HideInInspector]
	public float distanceToTarget;
	public float distanceToSurround;
	[HideInInspector]
	public NavArea currentArea;
	public PathFinding pathFinder;
	public GameObject lifePowerUp;
	public float powerUpChance = .1f;
	public EnemyBehavior[] behaviors;
	public EnemyBehavior[] attacks;

	[HideInInspector]
	public Dictionary<EnemyActions, EnemyBehavior> _behaviors;
	[HideInInspector]
	public new Animation animation;
	[HideInInspector]
	public float attackDelay;
	public BodyPart bodyPartHit;
	private float currentTime;

	public bool insideAttackArea
	{
		get
		{
			// True when the distance lies within 30% either side of distanceToKeep, with both ends
			// excluded; with distanceToKeep 1, the band runs from 0.7 to 1.3.
			return distanceToTarget < distanceToKeep * 1.3f && distanceToTarget > distanceToKeep * .7f;
		}
		set
		{
			
		}
	}
	
	public void Start ()
	{
		base.Start ();
		intention = EnemyActions.CHASE;
		animation = model.animation;
		
		// Dictionary.Add throws on a duplicate key, so each action may appear in behaviors only
		// once.
		_behaviors = new Dictionary<EnemyActions, EnemyBehavior>(behaviors.Length);
		
		for (int i = 0; i < behaviors.Length; i++) {
			_behaviors.Add (behaviors[i].action, behaviors[i]);
		}
		
		pathFinder = new PathFinding();
		
		// These subscriptions use the same key and handlers that OnDisable removes.
		ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, HandlerPause);
		ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, HandlerUnpause);
	}
	
	private void HandlerPause(com.branevia.events.BaseEvent ev)
	{
		if (model != null) {
			model.animation.Stop ();
		}
	}
	
	private void HandlerUnpause(com.branevia.events.BaseEvent ev)
	{
		if (model != null) {
			model.animation.Play ();
		}
	}
	
	void OnDisable ()
	{
		ActionEngine.instance.OnPauseGame.RemoveListener((int)AutoGameTypes.PAUSE, HandlerPause);
		ActionEngine.instance.OnUnpauseGame.RemoveListener((int)AutoGameTypes.PAUSE, HandlerUnpause);
	}
	
	public virtual void Update ()
	{
		base.Update ();
		UpdateEnvironment ();
	}
	
	public virtual void UpdateEnvironment ()
	{
		// The distance ignores height. It reads the hero position that Environment refreshes in
		// its own Update.
		distanceToTarget = XMath.XZDistance (ActionEngine.instance.environment.heroPosition, transform.position);
		currentArea = GetCurrentArea ();
	}

	public virtual void ChangeIntention (EnemyActions p_intention)
	{
		intention = p_intention;
	}
	
	private void Stop ()
	{
		groundMovement = Vector3.zero;
	}
	
	public virtual void Damage (float p_damage)
	{
		// Enemies that are dead or leaving ignore further hits, so later damage cannot report the
		// same death again.
		if (intention == EnemyActions.DEAD || intention == EnemyActions.GO_OUT) {
			return;
		}
		energy -= p_damage;
		if (energy <= 0) {
			ChangeIntention (EnemyActions.DEAD);
			LevelManager.instance.EnemyHasDied(type);
			// A pickup can drop only while the hero's energy is below 0.4, and then with
			// probability powerUpChance; 0.1 gives about one kill in ten.
			if (lifePowerUp != null && ActionEngine.instance.environment.hero.energy < .4f) {
				if (Random.Range(0f, 1f) < powerUpChance) {
					Instantiate(lifePowerUp, transform.position + Vector3.up, Quaternion.identity);
				}
			}			
		} else {
			ChangeIntention (EnemyActions.HIT);
		}
	}
	
	public NavArea GetCurrentArea ()
	{
		RaycastHit checkHit;
		
		// Casts down from one unit above the enemy, for up to 10 units, against the nav-area mask.
		// The result is null when nothing is hit, or when the hit collider has no NavArea.
		if (Physics.Raycast(transform.position+Vector3.up, -Vector3.up, out checkHit, 10, ActionEngine.instance.environment.navAreaCheckMask)) {
			return checkHit.collider.GetComponent<NavArea>();
		} else {
			return null;
		}
	}
}
