/*
 * A behavior component that can move its character by the motion of an animated reference
 * transform. Update records the reference's local position before animation applies. LateUpdate
 * takes the change and moves a CCBasePlayer at once, while also summing the change for FixedUpdate
 * to apply to a BasePlayer before clearing it. Setting result to SUCCESS or FAIL switches the
 * behavior off.
 */
using UnityEngine;

[System.Serializable]
public class CharacterBehavior : MonoBehaviour
{
	public AnimationClip animationClip;
	public bool useAnimationTranslate;
	public Animation referenceAnimation;
	public Transform referenceTransform;
	public float animationSpeed = 2.2f;
	Vector3 oldRefPosition;
	bool firstAnimationFrame;
	Vector3 animationAcc;
	Vector3 accAcumulated;
	
	BasePlayer rbBasePlayer;
	CCBasePlayer ccBasePlayer;
	
	private BehaviorResult _result;
	
	public BehaviorResult result {
		get {
			return _result;
		}
		set {
			// Only SUCCESS and FAIL end the behavior; any other result is just stored.
			switch(value){
			case BehaviorResult.SUCCESS:
			case BehaviorResult.FAIL:
				Deactivate();
				enabled = false;
				break;
			}
			_result = value;
		}
	}
	
	public virtual void OnEnable ()
	{
		// The first LateUpdate after enabling only sets the flag. This keeps the jump from the
		// previous pose to the restarted clip's first pose from becoming movement.
		firstAnimationFrame = false;
		if (useAnimationTranslate) {
			referenceAnimation[animationClip.name].time = 0;
			referenceAnimation.Play();
		}
		// Both players are looked up on the root once and kept across later enables; either one
		// may be null.
		if (rbBasePlayer == null) {
			rbBasePlayer = transform.root.GetComponent<BasePlayer>();
		}
		if (ccBasePlayer == null) {
			ccBasePlayer = transform.root.GetComponent<CCBasePlayer>();
		}
	}
	
	public virtual void Start () {}
	
	public virtual void Update ()
	{
		if (useAnimationTranslate) {
			oldRefPosition = referenceTransform.localPosition;
		}
	}
	
	public virtual void Deactivate ()
	{
		enabled = false;
	}
	
	public virtual void LateUpdate ()
	{
		if (useAnimationTranslate) {
			if (firstAnimationFrame) {
				animationAcc = Vector3.zero;
				animationAcc.x = referenceTransform.localPosition.x - oldRefPosition.x;
				animationAcc.y = referenceTransform.localPosition.y - oldRefPosition.y;
				animationAcc.z = referenceTransform.localPosition.z - oldRefPosition.z;
				accAcumulated += animationAcc;
				
				if (ccBasePlayer != null) {
					// This frame's delta is divided by deltaTime to give a velocity for Move.
					ccBasePlayer.Move(ccBasePlayer.transform.TransformDirection(animationAcc) / Time.deltaTime);
				}
			} else {
				firstAnimationFrame = true;
			}
		}
	}
	
	public virtual void FixedUpdate ()
	{
		if (useAnimationTranslate) {
			if (rbBasePlayer != null) {
				// Dividing the summed deltas by the step gives a velocity; in FixedUpdate,
				// Time.deltaTime is the fixed step. For example, 0.02 units summed over a 0.02 s
				// step moves at 1 unit per second.
				rbBasePlayer.Move(rbBasePlayer.transform.TransformDirection(accAcumulated) / Time.deltaTime);
			}
			// The sum is cleared even when there is no BasePlayer, so it never carries over into
			// the next step.
			accAcumulated = Vector3.zero;
		}
	}
}
