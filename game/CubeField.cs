/*
 * A box-shaped ForceField. Every frame, Update measures each structure's trigger position against
 * the box and passes the influence to ForceField.ApplyForce, which tracks entering and leaving and
 * pushes the bodies. Influence is 0 outside the box and 1 inside, unless linearInfluence is set,
 * in which case it falls off with distance from a line through the centre.
 */
using System;

using UnityEngine;

[Serializable]
public class CubeField : ForceField
{
	public Vector3 dimensions;
	public bool variableInfluence;
	public bool linearInfluence;
	public bool stoper;
	public bool drawGuizmo = true;
	
	public CubeField()
	{
	}
	
	public void Update()
	{
		AtractableNode atractable;
		float influence;
		int i = 0;
		
		// Every structure is evaluated every frame, including those outside, so ApplyForce can see
		// an influence of 0 and fire the exit.
		while (i < this.structures.Length)
		{
			atractable = this.structures[i];
			influence = this.CalculateInfluence(atractable.trigger.position);
			this.ApplyForce(atractable, influence);
			i++;
		}
	}
	
	public float CalculateInfluence(Vector3 p_position)
	{
		float influence = 0f;
		if (this.Inside(p_position))
		{
			if (this.variableInfluence)
			{
				// With variableInfluence set, this only logs and the influence stays 0, so the
				// structure is treated as outside.
				Debug.Log("Variable Influence not implemented yet: " + base.GetType().ToString());
			}
			else if (this.linearInfluence)
			{
				// Setting y to the field's height drops the vertical offset before the distance is
				// measured.
				p_position.y = this.position.y;
				// Influence is 1 on the line through the centre along local right and falls to 0
				// at half the scaled depth. For example, with depth 4, a point 1 unit off gives 0.5.
				influence = 1f - XMath.PointLineDistance(p_position, this.position, this.transform.right) / (this.dimensions.z * this.transform.lossyScale.z * 0.5f);
				return influence;
			}
			else
			{
				influence = 1f;
			}
		}
		return influence;
	}
	
	public bool Inside(Vector3 p_position)
	{
		// Testing in local space makes the box follow the transform's position, rotation and
		// scale. A point lying exactly on a face counts as inside.
		Vector3 position = this.transform.InverseTransformPoint(p_position);
		float px = Mathf.Abs(position.x);
		float py = Mathf.Abs(position.y);
		float pz = Mathf.Abs(position.z);
		return px <= this.dimensions.x * 0.5f && py <= this.dimensions.y * 0.5f && pz <= this.dimensions.z * 0.5f;
	}
	
	public void OnDrawGizmos()
	{
		if (this.drawGuizmo)
		{
			// Drawing with the local matrix makes the wire cube match the space Inside tests in.
			// The matrix is reset afterwards so other gizmos are not affected.
			Gizmos.matrix = this.transform.localToWorldMatrix;
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireCube(Vector3.zero, this.dimensions);
			Gizmos.color = Color.green;
			if (this.linearInfluence)
			{
				// The green rectangle spans the box's x and y at local z = 0, which marks the line
				// where linear influence is 1.
				Vector3 line1 = -Vector3.right * (this.dimensions.x * 0.5f);
				Vector3 line2 = Vector3.right * (this.dimensions.x * 0.5f);
				line1.y = line2.y = -this.dimensions.y * 0.5f;
				Vector3 line3 = line1;
				Vector3 line4 = line2;
				line3.y = line4.y = this.dimensions.y * 0.5f;
				Gizmos.DrawLine(line1, line2);
				Gizmos.DrawLine(line4, line3);
				Gizmos.DrawLine(line1, line3);
				Gizmos.DrawLine(line2, line4);
			}
			Gizmos.matrix = Matrix4x4.identity;
		}
	}
}
