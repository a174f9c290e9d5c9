/*
 * Runs a ranged attack that fires projectiles at set points in the attack animation. OnEnable
 * clears the launch flags and stops the hero. It then picks the nearest Enemy-tagged collider
 * inside autoAimRange and the maxAngle cone, turns the hero flat toward it and stores that
 * rotation. Update holds the hero at the stored rotation. Each projectile spawns once its frame
 * has passed in the clip, aimed flat at the picked enemy or along the hero's facing.
 */
using UnityEngine;

public class HeroFireAttackAqualad: HeroAttack 
{
	public FireAttackAqualad[] fireAttacks;
	public float autoAimRange;
	public float maxAngle;	
	
	private Collider nearEnemy;
	private Quaternion heroRotation;
	
	public override void OnEnable()
	{
		base.OnEnable();
		
		// Clearing every launched flag lets each projectile fire again in this activation.
		for (int i =0;i < fireAttacks.Length;i++)
			fireAttacks[i].launched = false;
		
		hero.movement = Vector3.zero;
		
		nearEnemy = new Collider();
				
		// ajusting the hero position towards the near enenemy, limiting by angle
		Collider[] enemiesNearby = Physics.OverlapSphere(hero.transform.position, autoAimRange); 
		if (enemiesNearby != null && enemiesNearby.Length > 0) 
		{
			for (int i=0;i<enemiesNearby.Length; i++)
			{
				if (enemiesNearby[i].tag == "Enemy")
				{
					// Enemies outside a cone of maxAngle degrees around the hero's facing are
					// skipped; with maxAngle 45, an enemy 60 degrees to the side is ignored.
					if(Vector3.Angle(enemiesNearby[i].transform.position - hero.transform.position, hero.transform.forward) > maxAngle)
						continue;
					
					if (enemiesNearby[i].GetComponent<Ragdoll>()) 
						continue;
			
					if(nearEnemy == null)
						nearEnemy = enemiesNearby[i];
					
					// The closer of this candidate and the current pick is kept, so after the loop
					// nearEnemy holds the nearest qualifying enemy.
					if(Vector3.Distance(enemiesNearby[i].transform.position, hero.transform.position) < Vector3.Distance(nearEnemy.transform.position, hero.transform.position))
						nearEnemy = enemiesNearby[i];
				} 
			}
			if (nearEnemy != null) 	
				ActionEngine.instance.hero.transform.forward = new Vector3(nearEnemy.transform.position.x - hero.transform.position.x, 0, nearEnemy.transform.position.z - hero.transform.position.z);	
		}	 

		// Update reapplies this rotation each frame, which holds the hero at this facing for the
		// whole attack.
		heroRotation = ActionEngine.instance.hero.transform.rotation;
	}
	
	public override void Update()
	{
		base.Update();
		
		ActionEngine.instance.hero.transform.rotation = heroRotation;
		
		for (int i =0; i < fireAttacks.Length; i++) {
			// Frames are counted at 60 per second: a frame of 30 launches once the clip time
			// passes 0.5 seconds, and the launched flag keeps it from firing twice.
			if(hero.animation[animationClip.name].time > (fireAttacks[i].frame / 60f) && !fireAttacks[i].launched)
			{
				fireAttacks[i].launched = true;
				FireBallAqualad fireBall = (Instantiate(fireAttacks[i].projectile, fireAttacks[i].startPoint.position, hero.transform.rotation) as GameObject).GetComponent<FireBallAqualad>();
				if(fireBall != null)
				{	
					fireBall.currentAttack = this;
					
					if (nearEnemy != null) 
					{
						Vector3 delta = nearEnemy.transform.position - hero.transform.position;
						// The aim is flattened to the ground plane, so the projectile flies level
						// toward the target whatever the height difference.
						fireBall.transform.forward = new Vector3(delta.x, 0, delta.z); 
						fireBall.direction = fireBall.transform.forward;
					} 
					else 
					{
						fireBall.transform.forward = new Vector3 (hero.transform.forward.x, 0, hero.transform.forward.z);
						fireBall.direction = fireBall.transform.forward;
					}
				}
			}
		}
	}
}
