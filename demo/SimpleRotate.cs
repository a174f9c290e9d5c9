/*
 * Spins the object by setting its local Euler angles from elapsed time times a per-axis rate.
 */
using UnityEngine;

[System.Serializable]
public class SimpleRotate : MonoBehaviour
{
    public Vector3 speed;

    public SimpleRotate()
    {
        speed = new Vector3(20, 15, 5);
    }

    public virtual void Update()
    {
        // Angles are absolute, so at time 2 the default rates give (40, 30, 10) degrees.
        transform.localEulerAngles = speed * Time.time;
    }

    public virtual void Main()
    {
    }

}
