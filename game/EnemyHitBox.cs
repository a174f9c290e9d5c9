/*
 * A trigger volume that passes hits on Player-tagged colliders to the enemy attack currently
 * assigned.
 */
using UnityEngine;

public class EnemyHitBox : MonoBehaviour
{
	public EnemyAttack currentAttack;
	public bool initializeActive;
	
	private Collider currentCollider;
	
	void OnEnable(){
		currentCollider = null;
	}
	void Start ()
	{
		gameObject.active = initializeActive;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") {
			// The same collider is reported only once until the box is enabled again, because
			// OnEnable forgets it.
			if (currentCollider == other) {
				return;
			}
			currentCollider = other;
			if (currentAttack != null) {
				// A combo-stopping attack lands at any time; other attacks are skipped while the
				// hero is attacking.
				if (currentAttack.comboStopper) {
					currentAttack.HitBoxCollision(other.GetComponent<Hero>(), this);
				} else {
					if (ActionEngine.instance.environment.hero.currentAction != HeroAction.ATTACK) {
						currentAttack.HitBoxCollision(other.GetComponent<Hero>(), this);
					}
				}
			}
		}
	}
}
