/*
 * Each frame, copies the parente object's world position onto this object, so it follows without
 * rotating or scaling.
 */
using UnityEngine;

public class ParticleLife : MonoBehaviour {

    public GameObject parente;

    void Update () {
        transform.position = parente.transform.position;
    }
}
