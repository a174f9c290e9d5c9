using UnityEngine;

/// <summary>
/// What PathSolver found: the way to go, and which probe directions are blocked and by what.
/// </summary>
[System.Serializable]
public class PathInfo
{
	public Vector3 direction;
	public bool[] blockedDirections;
	public Transform[] obstacles;
}
