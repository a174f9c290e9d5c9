using UnityEngine;

public class Billboard: MonoBehaviour {

	private Transform camTransform;
	
	void Start () {

		// Get a reference to the main camera only at Start
		// NOTE: Assumes a single active camera in the scene, and that it is tagged as "MainCamera"
		camTransform = Camera.main != null ? Camera.main.transform : null;
		
		// In case you forget to tag your camera as "MainCamera" we provide a backup for you:
		if (camTransform == null) {
			// With no camera the component removes itself rather than rotating toward nothing.
			Destroy (this);
		}
	}
	
	void Update () {
		// Unity's null check is also true once the camera object has been destroyed.
		if (camTransform == null) {
			return;
		}
		// Rotate the billboard (Y axis only) so it faces the camera
		transform.localRotation = Quaternion.LookRotation(camTransform.position - transform.position, Vector3.up);
	}
}
