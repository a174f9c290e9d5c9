/*
 * Moves a BasePlayer along a path built, in order, from a parent transform's children. It either
 * follows the Catmull-Rom tangent at the projected point or heads toward the ends of the nearest
 * straight segment. Move turns a signed side input into ground movement, and DrawPath renders the
 * path as gizmos.
 */
using UnityEngine;
using com.branevia.math.spline;

[System.Serializable]
public class PathPlayer : BasePlayer 
{
	//Contém os nodes do caminho de movimento do personagem
	public Transform nodesFather;
	
	//Variáveis do spline
	public PathType pathType;
	public CatmullRom<Vector3> path;
	public SplinePoint<Vector3> projectedPoint;
	private SplineSegment<Vector3> segment;
	
	public override void Start()
	{
		base.Start();
		
		// Child positions are read once here, so nodes moved later do not change the path used for
		// movement.
		path = new CatmullRom<Vector3>(nodesFather.childCount);
		
		for (int i = 0; i < nodesFather.childCount; i++) 
		{
			path.Add( nodesFather.GetChild(i).position );
		}
	}
	
	public override void Update()
	{
		base.Update();
	}

	//Fução de mover o personagem
	public void Move(float p_side)
	{
		Vector3 direction = Vector3.zero;
		
		switch (pathType) 
		{
			case PathType.CATMULL_ROM:
				direction = CatmullMovement();
				break;
				
			case PathType.LINEAR:
				direction = LinearMovement(p_side);
				break;
		}
		
		// Both modes return a forward-pointing direction, so multiplying by p_side makes negative
		// input walk backward and sets the speed; zero input stops movement.
		base.Move(direction * p_side);
	}
	
	//Movimentação catmull rom
	private Vector3 CatmullMovement()
	{
		projectedPoint = path.Project(transform.position);
		
		return projectedPoint.derivative.normalized;
	}
	
	//Movimentação linear
	private Vector3 LinearMovement(float p_side)
	{
		segment = path.NearestSegment(transform.position);
		if (p_side > 0f)
		{
			return (segment.end - transform.position).normalized;
		} else if (p_side < 0f) 
		{
			// Negated so the vector points away from the segment start, meaning forward; Move's
			// multiplication by the negative input turns it back toward the start.
			return -(segment.start - transform.position).normalized;
		}
		
		return Vector3.zero;
	}
	
	public void DrawPath()
	{
		if (pathType == PathType.CATMULL_ROM) 
		{
			// Rebuilds the path from the current child positions on every call, so the drawing
			// follows nodes as they are edited.
			path = new CatmullRom<Vector3>(nodesFather.childCount);
			
			for (int i = 0; i < nodesFather.childCount; i++) 
			{
				path.Add (nodesFather.GetChild(i).position);
			}
			
			// Draws 301 short lines with a parameter step of 1/300 and marks the start of each
			// with a small red sphere.
			for (float i = 0f; i <= 300f; i++) 
			{
				float c1 = i / 300f;
				float c2 = (i + 1f) / 300f;
				
				SplinePoint<Vector3> p1 = path.Sample(c1);
				SplinePoint<Vector3> p2 = path.Sample(c2);
				
				Gizmos.color = Color.green;
				Gizmos.DrawLine(p1.point, p2.point);
				Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(p1.point, 0.03f);
    		}
		} else 
		{
			// Linear mode joins consecutive nodes with straight lines, walking from the last child
			// to the first.
			for (int i = nodesFather.childCount - 1; i > 0; i--) 
			{
				Gizmos.color = Color.green;
				Gizmos.DrawLine(nodesFather.GetChild(i).position, nodesFather.GetChild(i - 1).position);
			}
		}
	}
}
