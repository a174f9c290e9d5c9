/*
 * When an enemy enters, it closes the doors and turns itself off so it fires only once. After
 * doors.duration it disables the blockbuster's Agregor, makes its rigidbody kinematic and moves it
 * 1000 units along every axis.
 */
using UnityEngine;

public class GoOutPortaCloseTrigger : MonoBehaviour {
	public Doors doors;
	
	private void OnTriggerEnter(Collider p_collider) {
		if (p_collider.tag == "Enemy") {
			doors.Close();
			
			gameObject.active = false;
			
			com.branevia.system.Timer.TimedFunction(doors.duration, delegate() {
				Agregor blockbuster = ActionEngine.instance.blockbuster.GetComponent<Agregor>();
				
				blockbuster.rigidbody.isKinematic = true;
				blockbuster.enabled = false;
				blockbuster.transform.position -= Vector3.one * 1000;
			});
		}
	}
}
