/*
 * Moves the object along its facing direction, flattened to the horizontal plane, using the
 * Vertical input axis.
 */
using UnityEngine;

[System.Serializable]
public class SimpleDolly : MonoBehaviour
{
    private Vector3 limiter;
    public float speed;

    public SimpleDolly()
    {
        limiter = new Vector3(1, 0, 1);
        speed = 1000.0f;
    }

    public virtual void Update()
    {
        // Normalizing after dropping Y keeps full speed when tilted; speed 1000 and axis 0.5 give
        // 500 units per second.
        transform.position = transform.position + Vector3.Scale(limiter, transform.forward).normalized * speed * Input.GetAxis("Vertical") * Time.deltaTime;
    }

    public virtual void Main()
    {
    }

}
