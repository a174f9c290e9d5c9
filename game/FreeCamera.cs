/*
 * Camera base that wraps its Transform in properties, can turn slowly toward a target and can
 * shake. Start caches the object's Transform and GameObject in fields that hide the inherited
 * ones. The properties, LateUpdate and shaking depend on that cache, so they work only after
 * Start.
 */
using UnityEngine;
using System;
using System.Collections;

public class FreeCamera : MonoBehaviour
{
	public Transform targetToLook;
	public bool lookAt;
	public float lookSmooth;
	[HideInInspector]
	public new Camera camera;
	[HideInInspector]
	public new Transform transform;
	[HideInInspector]
	public new GameObject gameObject;
	private bool shaking;
	
	public FreeCamera()
	{
	}
	
	public float farClip
	{
		get
		{
			return this.camera.farClipPlane;
		}
		set
		{
			this.camera.farClipPlane = value;
		}
	}
	
	public float roll
	{
		get
		{
			return this.transform.eulerAngles.z;
		}
		set
		{
			// Keeps the x and y Euler angles and replaces only z.
			this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, value);
		}
	}
	
	public Vector3 position
	{
		get
		{
			return this.transform.position;
		}
		set
		{
			this.transform.position = value;
		}
	}
	
	public Quaternion rotation
	{
		get
		{
			return this.transform.rotation;
		}
		set
		{
			this.transform.rotation = value;
		}
	}
	
	public Vector3 localEulerAngles
	{
		get
		{
			return this.transform.localEulerAngles;
		}
		set
		{
			this.transform.localEulerAngles = value;
		}
	}
	
	public Vector3 eulerAngles
	{
		get
		{
			return this.transform.eulerAngles;
		}
		set
		{
			this.transform.eulerAngles = value;
		}
	}
	
	public virtual void Start()
	{
		this.gameObject = base.gameObject;
		this.transform = base.transform;
	}
	
	public virtual void LateUpdate()
	{
		if (this.lookAt)
		{
			// Each frame the rotation eases toward facing the target by lookSmooth * deltaTime.
			// targetToLook must be set while lookAt is on.
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(this.targetToLook.position - this.transform.position), this.lookSmooth * Time.deltaTime);
		}
	}
	
	public virtual void Shake(float p_amount, int p_times, float p_position)
	{
		// A shake requested while another is running is dropped, not queued.
		if (!this.shaking)
		{
			base.StartCoroutine(this.DoShake(p_amount, p_times, p_position, 0.02f));
		}
	}
	
	public virtual void Shake(float p_amount, int p_times, float p_position, float p_interval)
	{
		if (!this.shaking)
		{
			base.StartCoroutine(this.DoShake(p_amount, p_times, p_position, p_interval));
		}
	}
	
	/// <summary>
	/// Each step sets roll to a random 30 to 100% of p_amount with alternating sign, nudges the
	/// position by up to p_position along up and right, then waits p_interval. For example, amount
	/// 4 and 3 times give rolls of about +4, -4 and +4 degrees, each scaled down at random.
	/// </summary>
	public IEnumerator DoShake(float p_amount, int p_times, float p_position, float p_interval)
	{
		int side = 1;
		
		this.shaking = true;
		while (p_times > 0)
		{
			this.roll = p_amount * side * UnityEngine.Random.Range(0.3f, 1f);
			p_times--;
			side *= -1;
			this.transform.position += this.transform.up * UnityEngine.Random.Range(-1f, 1f) * p_position;
			this.transform.position += this.transform.right * UnityEngine.Random.Range(-1f, 1f) * p_position;
			yield return new WaitForSeconds(p_interval);
		}
		// Roll is set rather than added, and nothing restores it here when the loop ends.
		this.shaking = false;
	}
}
