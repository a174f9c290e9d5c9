/*
 * Casts a ray downward from a capsule's mid-height to decide whether it is on ground, and keeps
 * the hit transform so callers can follow it.
 */
using UnityEngine;




[System.Serializable]
public class GroundTester
{
	private RaycastHit groundHit;
	private Ray ray;
	public bool debugMode = false;
	public LayerMask layerMask;
	[HideInInspector]public Transform touchedGround;
	
	public bool IsGrounded(CapsuleCollider collider)
	{
		Transform pivot = collider.transform; 
		ray = new Ray(pivot.position + pivot.up * collider.height * 0.5f, -pivot.up); 
		
		if(debugMode)
		{
			Debug.DrawLine(ray.origin, ray.origin + ray.direction * collider.height * 0.6f);
		}
		
		// A length of 0.6 times the height reaches just below the pivot; with height 2 the ray
		// starts at 1 and ends 0.2 below.
		if (Physics.Raycast(ray, out groundHit, collider.height * 0.6f, layerMask)) 
		{ 
			touchedGround = groundHit.transform;
			return true;
			
		}else 
		{ 
			touchedGround = null;	
			return false;
		}
	}
}
