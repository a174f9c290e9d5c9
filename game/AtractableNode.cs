/*
 * Pairs a trigger point, whose position a ForceField tests, with the bodies it pushes.
 * ForceField.Start fills iAtractables from bodies.
 */
using System;

using UnityEngine;

[Serializable]
public class AtractableNode
{
	public Transform trigger;
	public GameObject[] bodies;
	public IAtractable[] iAtractables;
	
	public AtractableNode()
	{
	}
}
