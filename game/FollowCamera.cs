/*
 * A camera that eases toward a target plus an offset and takes pushes from force fields through
 * IAtractable. Fields call BeInfluenced during Update to add to newPosition and newRotation.
 * LateUpdate then runs Follow, which moves toward that sum and rebuilds the target from scratch,
 * and only after that runs FreeCamera's look-at.
 */
using UnityEngine;

[System.Serializable]
public class FollowCamera : FreeCamera, IAtractable
{
	public bool follow;
	public Space space;
	public float smooth;
	public Vector3 offSet;
	public Vector3 rotationOffSet;
	public Transform targetToFollow;
	
	protected Vector3 realOffSet;	
	protected Vector3 newPosition;	
	protected float originalSmooth;
	protected Vector3 newRotation;
	
	private float oldSmooth;
	
	[HideInInspector]
	public float zoomFactor;
	
	public FollowCamera()
	{
	}
	
	public virtual void Start()
	{
		base.Start();
		this.newPosition = this.position;
		this.newRotation = this.transform.eulerAngles;
		this.originalSmooth = this.smooth;
		this.zoomFactor = 1f;
	}
	
	public virtual void LateUpdate()
	{
		this.Follow();
		base.LateUpdate();
	}
	
	protected void Follow()
	{
		if (this.follow)
		{
			// Exponential easing. With smooth 5 at 60 fps, the camera covers about 5 / 60 ≈ 8% of
			// the remaining gap each frame.
			this.position += (this.newPosition - this.position) * this.smooth * Time.deltaTime;
		}
		if (!this.lookAt)
		{
			// smooth is used directly as the slerp fraction here, with no deltaTime.
			this.rotation = Quaternion.Slerp(this.rotation, Quaternion.Euler(this.newRotation + this.rotationOffSet), this.smooth);
		}
		this.realOffSet = this.offSet * this.zoomFactor;
		// If no follow target is set, the look target takes its place, so one of the two must be
		// assigned.
		if (!this.targetToFollow)
		{
			this.targetToFollow = this.targetToLook;
		}
		if (this.space == Space.Self)
		{
			// In Self space the offset is rotated by the target's rotation. This uses offSet, so
			// zoomFactor has no effect in this mode.
			this.realOffSet = this.targetToFollow.TransformDirection(this.offSet);
		}
		this.newPosition = this.targetToFollow.position + this.realOffSet;
		// Rotation pushes last for one frame only. Fields must add them again on each Update.
		this.newRotation = Vector3.zero;
		// smooth drifts back toward its starting value at about 10% per second, so a field's
		// smooth fades after it is applied.
		this.smooth = Mathf.Lerp(this.smooth, this.originalSmooth, 0.1f * Time.deltaTime);
	}
	
	public void BeInfluenced(float p_forcePower, Vector3 p_forceDirection, Vector3 p_rotationInfluence)
	{
		this.newPosition += p_forcePower * p_forceDirection;
		this.newRotation += p_forcePower * p_rotationInfluence;
	}
	
	public virtual void ForceFieldEnter(ForceField field)
	{
		switch (field.fieldType)
		{
			case ForceFieldType.NORMAL:
				this.smooth = field.smooth;
				break;
			// Stops following and tweens the camera to the field's marker. The duration equals the
			// distance, so a marker 3 units away takes 3 seconds. Any running position tween is
			// cancelled first.
			case ForceFieldType.CAMERA_POSITION:
				this.follow = false;
				com.branevia.motion.tween.ByteTween.Cancel(this, "position");
				float distance = Vector3.Distance(this.position, field.cameraPosition.position);
				com.branevia.motion.tween.ByteTween.Add<Vector3>(this, "position", field.cameraPosition.position, distance, 0f, com.branevia.motion.tween.transition.CubicEase.Out);
				break;
		}
	}
	
	public virtual void ForceFieldExit(ForceField field)
	{
		this.smooth = field.smooth;
		this.follow = true;
		// Restarting from the current position stops the camera from jumping toward a target left
		// over from the field.
		com.branevia.motion.tween.ByteTween.Cancel(this, "position");
		this.newPosition = this.position;
	}
}
