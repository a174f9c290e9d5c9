using UnityEngine;

public class ItemLife : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        _transform = transform;
	}

    private Transform _transform;

	// Update is called once per frame
	void Update () 
    {
        // Spins about world up at 80 degrees per second, whatever the pickup's own tilt.
        _transform.Rotate(Vector3.up, 80f * Time.deltaTime, Space.World);
	}
}
