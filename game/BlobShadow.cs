/*
 * Keeps a shadow on the ground under its parent. Each frame it casts a ray down from one unit
 * above the parent, places itself just above the hit point and tilts to match the surface normal.
 */
using UnityEngine;

public class BlobShadow : MonoBehaviour {

	private Transform parent;
	private Transform thisTransform;
	private RaycastHit hitInfo;
	
	public LayerMask layer;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		
		parent = thisTransform.parent;
		
		if(parent == null){
			// Removes only this component and leaves the object, because Update reads the parent's
			// position.
			Object.Destroy(this);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Physics.Raycast(parent.position + Vector3.up, -new Vector3(0, 2, 0), out hitInfo, 20, layer)) {
			thisTransform.position = hitInfo.point + new Vector3(0, 0.05f, 0);
			thisTransform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
		}
	}
}
