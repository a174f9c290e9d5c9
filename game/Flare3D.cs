/*
 * Turns a flare to face the camera and fades its material's alpha according to whether it is
 * visible. Each frame the flare is projected to screen space. It fades out if it is off-screen, or
 * if a ray from the screen point at depth zero toward it hits the collision layers. Otherwise it
 * fades in.
 */
using UnityEngine;

public class Flare3D : MonoBehaviour
{
	public LayerMask layerCollision;
	public static Camera cam;
	public float timeToHide = 0.1f;

	Transform _transform;
	Transform _camTransform;
	Material _material;
    Vector2 _tileTransparentObject;

	bool _hitting;
	// Use this for initialization
	void Start()
	{
		_transform = transform;
		_material = renderer.material;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(cam == null) {
			cam = Camera.mainCamera;
		}

		if(_camTransform == null) {
			if(cam != null) {
				_camTransform = cam.transform;
			}
			// On the first frame a camera exists, this only caches the camera's transform, so
			// fading starts one frame later.
			return;
		}

		_transform.rotation = Quaternion.LookRotation(_camTransform.position - _transform.position, _camTransform.up);

		if(cam == null) {
			return;
		}
		
		var point = cam.WorldToScreenPoint(_transform.position);

		if(point.x > 0 && point.x < Screen.width && point.y > 0 && point.y < Screen.height) {
			point = cam.ScreenToWorldPoint(new Vector3(point.x, point.y, 0));

			_hitting = CastRaycast(point);
		} else {
			// Being off-screen is treated like being blocked, so the flare fades out.
			_hitting = true;
		}

		var cor = _material.GetColor("_MainColor");

		// Alpha changes by deltaTime / timeToHide per frame and is clamped to 0..1. For example,
		// with timeToHide 0.1 and deltaTime 0.02 it moves 0.2 per frame, so a full fade takes five
		// frames.
		_material.SetColor("_MainColor", new Color(cor.r, cor.g, cor.b, Mathf.Clamp(cor.a + (_hitting ? -(1f / timeToHide) * Time.deltaTime : (1f / timeToHide) * Time.deltaTime), 0f, 1f)));
		
	}

	bool CastRaycast (Vector3 p_position)
	{
		RaycastHit hit;
		// The ray stops at the flare's distance, so colliders behind the flare do not hide it.
		if(Physics.Raycast(p_position, _transform.position - p_position, out hit, Vector3.Distance(p_position, _transform.position), layerCollision)) {

			return true;
		}
		return false;
	}
}
