using UnityEngine;

public class TestNormalizedTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Logs every frame while enabled. This needs an Animation with a "hit2" state.
		Debug.Log(animation["hit2"].normalizedTime);
	}
}
