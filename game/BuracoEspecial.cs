/*
 * Gives a projector its own copy of its material, then after four seconds fades that copy's color
 * to transparent white over 1.2 seconds and destroys the object when the fade ends.
 */
using UnityEngine;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;

public class BuracoEspecial : MonoBehaviour {

	private float timer;
    private float timerToHide = 4;
    private Material currentMaterial;

	// Use this for initialization
	void Start () {
        currentMaterial = GetComponent<Projector>().material;
        // With its own copy, the fade changes only this projector and not others that share the
        // original material.
        currentMaterial = new Material(currentMaterial);
        GetComponent<Projector>().material = currentMaterial;
        Timer.TimedFunction(timerToHide, delegate
        {
            ByteTween.Add(currentMaterial, "color", new Color(1, 1, 1, 0), 1.2f, 0, CubicEase.Out);
            Timer.TimedFunction(1.2f, delegate
            {
                Destroy(gameObject);
            });
        });
	}
	
}
