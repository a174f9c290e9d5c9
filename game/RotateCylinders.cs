using UnityEngine;

public class RotateCylinders : MonoBehaviour 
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
        // Turns slowly, 8 degrees per second, about the object's own up axis.
        _transform.Rotate(Vector3.up, 8f * Time.deltaTime, Space.Self);
	}
}
