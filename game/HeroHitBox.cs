/*
 * Forwards enemy contacts from a hero hit volume to the attack that owns it. Collisions and
 * triggers take the same path. An Enemy-tagged collider is resolved to its BasicEnemy, either
 * directly or through an EnemyFakeCollider. That enemy is passed to currentAttack.HitBoxCollision
 * along with this box and a position. The static heroHitPosition and staticBodyPart carry the last
 * hit's data and are shared by every box. A destructable box spawns its effect and destroys itself
 * after a reported enemy hit, or on touching anything not tagged Player.
 */
using UnityEngine;

public class HeroHitBox : MonoBehaviour {
    /// <summary>
    /// Static, so every box writes the same value and each enemy hit overwrites it.
    /// </summary>
    public static Vector3 heroHitPosition;
    public bool initializeActive;
    public bool destructable;
    public GameObject destructionEffect;
    public Trail trail;
    public HeroAttack currentAttack;
    public BodyPart bodyPart;
    public static BodyPart staticBodyPart;
    /// <summary>
    /// Holds the last enemy collider this box reported. Repeat contacts with that same collider are
    /// ignored until a different one is hit or OnEnable clears it.
    /// </summary>
    private Collider currentCollider;
    
    void Start() {
        // Start sets the active state from initializeActive, so a box can begin hidden until
        // something enables it.
        gameObject.active = initializeActive;
        // Every box's Start resets the shared body part to BRACO_DIR.
        staticBodyPart = BodyPart.BRACO_DIR;
    }
    
    void OnEnable() {
        currentCollider = null;
        if (trail != null) {
            // The trail emits only while the box is enabled; OnDisable turns it off.
            trail.emit = true;
        }
    }
    
    void OnDisable() {
        if (trail != null) {
            trail.emit = false;
        }
    }
    
    protected void OnCollisionEnter(Collision p_collision) {
        if (p_collision.collider.tag == "Enemy") {
            if (currentAttack != null) {
                if (currentCollider == p_collision.collider)
                    return;
                currentCollider = p_collision.collider;
                heroHitPosition = Vector3.one * 10;
                // A collider that holds BasicEnemy is the enemy itself, and this box's bodyPart
                // and the first contact point are reported. Any other collider is read as an
                // EnemyFakeCollider, whose bodyPart and basicEnemy are used along with this box's
                // position.
                if (p_collision.collider.collider.GetComponent<BasicEnemy>()) {
                    staticBodyPart = bodyPart;
                    currentAttack.HitBoxCollision(p_collision.collider.GetComponent<BasicEnemy>(), this, p_collision.contacts[0].point);
                }
                else {
                    staticBodyPart = p_collision.collider.GetComponent<EnemyFakeCollider>().bodyPart;
                    currentAttack.HitBoxCollision(p_collision.collider.GetComponent<EnemyFakeCollider>().basicEnemy, this, transform.position);
                }
                if (destructable) {
                    if (destructionEffect != null) {
                        Instantiate(destructionEffect, transform.position, Quaternion.identity);
                    }
                    Destroy(gameObject);
                }
            }
        }
        else if (p_collision.collider.tag != "Player" || p_collision.collider.tag == null) {
            if (destructable) {
                if (destructionEffect != null) {
                    Instantiate(destructionEffect, transform.position, Quaternion.identity);
                }
                Destroy(gameObject);
            }
        }
    }
    
    protected void OnTriggerEnter(Collider p_collider) {
        if (p_collider.collider.tag == "Enemy") {
            if (currentAttack != null) {
                if (currentCollider == p_collider.collider)
                    return;
                currentCollider = p_collider.collider;
                heroHitPosition = Vector3.one * 10;
                // Triggers give no contact points, so both branches report this box's position. A
                // collider with neither component is recorded in currentCollider but not reported.
                if (p_collider.collider.GetComponent<BasicEnemy>()) {
                    staticBodyPart = bodyPart;
                    currentAttack.HitBoxCollision(p_collider.collider.GetComponent<BasicEnemy>(), this, transform.position);
                }
                else if (p_collider.collider.GetComponent<EnemyFakeCollider>()) {
                    staticBodyPart = p_collider.collider.GetComponent<EnemyFakeCollider>().bodyPart;
                    currentAttack.HitBoxCollision(p_collider.collider.GetComponent<EnemyFakeCollider>().basicEnemy, this, transform.position);
                }
                if (destructable) {
                    if (destructionEffect != null) {
                        Instantiate(destructionEffect, transform.position, Quaternion.identity);
                    }
                    Destroy(gameObject);
                }
            }
        }
        else if (p_collider.collider.tag != "Player" || p_collider.collider.tag == null) {
            if (destructable) {
                if (destructionEffect != null) {
                    Instantiate(destructionEffect, transform.position, Quaternion.identity);
                }
                Destroy(gameObject);
            }
        }
    }
}
