/*
 * Opens the parent Doors of any collider tagged porta_chefao.
 */
using UnityEngine;

public class GoOutPortaTrigger : MonoBehaviour {
	private void OnTriggerEnter(Collider p_collider) {
		if (p_collider.tag == "porta_chefao") {
			Doors doors = p_collider.transform.parent.GetComponent<Doors>();
			
			// The duration is set before Open is called.
			doors.duration = 0.6f;
			
			doors.Open();
		}
	}
}
