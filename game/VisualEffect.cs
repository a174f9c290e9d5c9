/*
 * Serializable record pairing an effect prefab with a frame, an offset and flags.
 */
using UnityEngine;

[System.Serializable]
public class VisualEffect
{
    public int frame;
    public GameObject effect;
    public Vector3 offSet;
    public bool done;
	public bool child;
}
