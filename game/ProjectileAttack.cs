/*
 * Throwing attack: at grenade.throwFrame it spawns the projectile once and fires it at the hero.
 */
using UnityEngine;

public class ProjectileAttack : EnemyAttack {
	public FireAttack grenade;
	
	public override void OnEnable() {
		base.OnEnable();
		// Clearing launched on enable lets every activation throw again.
		grenade.launched = false;
	}
	
	public override void Start() {
		base.Start();
		grenade.launched = false;
	}
	
	public override void Update() {
		base.Update();
		
		if (currentFrame >= grenade.throwFrame && !grenade.launched) {
			grenade.launched = true;
			
			GameObject p = Instantiate(grenade.projectile, grenade.startPoint.position, Quaternion.identity) as GameObject;
			Grenade grenadeScript = p.GetComponent<Grenade>();
			// Credits the grenade's hits to this attack.
			grenadeScript.hitBox.currentAttack = this;
			// The aim point is one unit above the hero. The flight time equals the grenade's own
			// fuse.
			grenadeScript.Shoot(ActionEngine.instance.environment.heroPosition + Vector3.up, grenadeScript.travelTime, 0, 0);
		}
	}
}
