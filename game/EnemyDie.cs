/*
 * Death handling: on enable it removes the enemy's object and spawns the ragdoll at mainBone's
 * position and rotation. Update destroys the enemy once the clip reaches its end.
 */
using UnityEngine;

public class EnemyDie : EnemyBehavior {
	public GameObject ragdoll;
	public Transform mainBone;
	
	public override void Start() {
		base.Start();
	}
	
	public override void OnEnable() {
		base.OnEnable();
		Destroy(entity.gameObject);
		// mainBone is read after Destroy is called; Unity only removes the object at the end of
		// the frame.
		Instantiate(ragdoll, mainBone.position, mainBone.rotation);
	}
	
	public override void Update() {
		base.Update();
		
		if (entity.animation[animationClip.name].normalizedTime >= 1)
			Destroy(entity.gameObject);
	}
}
