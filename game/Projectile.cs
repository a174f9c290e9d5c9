/*
 * Ballistic launcher for a Rigidbody. Shoot either applies a raw impulse or solves for the launch
 * velocity that reaches a point after a given time, under world gravity plus extra side gravity on
 * x and z. FixedUpdate applies that side gravity until the flight time runs out or the body
 * collides.
 */
using System;
using UnityEngine;

[AddComponentMenu("Physics/Projectile")]
public class Projectile : MonoBehaviour
{
    protected new Rigidbody rigidbody;
    protected float currentGravityX;
    protected float currentGravityZ;
    /// <summary>
    /// Seconds of side gravity left. A value of 0 or below turns it off.
    /// </summary>
    protected float timeToApplySideGravity;

    public Projectile()
    {
    }

    protected virtual void Awake()
    {
        this.rigidbody = base.rigidbody;
    }

    protected virtual void FixedUpdate()
    {
        if (this.timeToApplySideGravity > 0f)
        {
            UnityEngine.Vector3 sideGravity = UnityEngine.Vector3.zero;
            sideGravity.x = this.currentGravityX;
            sideGravity.z = this.currentGravityZ;
            // VelocityChange ignores mass, so the extra gravity acts the same on any body.
            this.rigidbody.AddForce(sideGravity * UnityEngine.Time.deltaTime, ForceMode.VelocityChange);
            this.timeToApplySideGravity -= UnityEngine.Time.fixedDeltaTime;
        }
    }

    public void Shoot(UnityEngine.Vector3 force)
    {
        // Clearing velocity first makes the impulse the only motion.
        this.rigidbody.velocity = UnityEngine.Vector3.zero;
        this.rigidbody.AddForce(force, ForceMode.Impulse);
    }

    public void Shoot(UnityEngine.Vector3 p_position, float p_time, float p_gravityX, float p_gravityZ)
    {
        this.rigidbody.velocity = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 velocity = UnityEngine.Vector3.zero;
        UnityEngine.Vector3 position = base.transform.position;
        // From p = p0 + v t + a t² / 2 comes v = (Δ - a t² / 2) / t. For example, Δx 10, t 2 and
        // side gravity 1 give (10 - 2) / 2 = 4. p_time must not be 0.
        velocity.x = (p_position.x - position.x - (p_gravityX * p_time) * p_time * 0.5f) / p_time;
        velocity.z = (p_position.z - position.z - (p_gravityZ * p_time) * p_time * 0.5f) / p_time;
        // Vertical motion uses the world's physics gravity.
        velocity.y = (p_position.y - position.y - (UnityEngine.Physics.gravity.y * p_time) * p_time * 0.5f) / p_time;
        this.currentGravityX = p_gravityX;
        this.currentGravityZ = p_gravityZ;
        this.timeToApplySideGravity = p_time;
        this.rigidbody.velocity = velocity;
        // Random.Range with int bounds gives a spin between 0 and 329 on each axis.
        this.rigidbody.AddTorque(new UnityEngine.Vector3(UnityEngine.Random.Range(0, 330), UnityEngine.Random.Range(0, 330), UnityEngine.Random.Range(0, 330)));
    }

    public Vector3 PredictedPosition(float time)
    {
        UnityEngine.Vector3 position = base.transform.position;
        position.x += this.rigidbody.velocity.x * time;
        position.z += this.rigidbody.velocity.z * time;
        // Uses a fixed -9.8 and no side gravity. It agrees with the Shoot solution only when
        // Physics.gravity.y is -9.8 and the side gravity is zero.
        position.y += this.rigidbody.velocity.y * time + -9.8f * time * time * 0.5f;
        return position;
    }

    public float TimeToReach(UnityEngine.Vector3 p_position)
    {
        // Horizontal distance divided by horizontal speed. A horizontal speed of zero makes this a
        // float division by zero.
        return XMath.XZDistance(p_position, base.transform.position) / XMath.XZPosition(this.rigidbody.velocity).magnitude;
    }

    protected virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // Any collision ends the side gravity by making the remaining time negative.
        this.timeToApplySideGravity = -1f;
    }
}
