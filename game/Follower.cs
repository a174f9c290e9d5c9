/*
 * Each frame after all updates, moves this object to track the hero on the axes whose follow flag
 * is set, adding that axis's offset, then clamps the axes whose constrained flag is set to their
 * min and max. When the hero is null the object stays where it is.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
	public Transform target;
	
	//Flags
	public bool constrainedX;
	public bool constrainedZ;
	public bool constrainedY;
	
	public bool followX;
	public bool followZ;
	public bool followY;	
	
	//Constrains
	public float minX;
	public float maxX;
	
	public float minZ;
	public float maxZ;
	
	public float minY;
	public float maxY;	
	
	public float offsetX;
	public float offsetY;
	public float offsetZ;
	
	private void LateUpdate ()
	{
		
		// The target is read again from ActionEngine every frame, so any value set in the
		// inspector is overwritten.
		target = ActionEngine.instance.hero != null ? ActionEngine.instance.hero.transform : null;
		if (target != null) {
			// Axes that are not followed keep this object's own coordinate. For example, followX
			// with offsetX 2 and the hero at x 5 gives x 7, and constrainedX with maxX 6 then
			// makes it 6.
			Vector3 newPosition = transform.position;
			if (followX) {
				newPosition.x = target.position.x + offsetX;
			}
			if (followY) {
				newPosition.y = target.position.y + offsetY;
			}			
			if (followZ) {
				newPosition.z = target.position.z + offsetZ;
			}
			// Clamping comes after following, so the limits also hold against the offset position.
			if (constrainedX) {
				newPosition.x = Mathf.Clamp(newPosition.x, minX, maxX);
			}
			if (constrainedY) {
				newPosition.y = Mathf.Clamp(newPosition.y, minY, maxY);
			}			
			if (constrainedZ) {
				newPosition.z = Mathf.Clamp(newPosition.z, minZ, maxZ);
			}
			
			transform.position = newPosition;
		}
	}
}
