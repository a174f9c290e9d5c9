/*
 * One node of a navigation graph. Awake sets center. Start stores, in edges, the flat XZ distance
 * to each connected area, at the same index as in connections. Scene gizmos draw a green line to
 * each connection that is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavArea : MonoBehaviour {
	[HideInInspector]
	public Transform center;
	public List<NavArea> connections; 
	[HideInInspector]
	public float[] edges;

	void Awake(){
		center = transform;
	}

	void Start () {
		// Reading other areas' centers here works because every Awake in the scene runs before any
		// Start.
		edges = new float[connections.Count];
		for (int i = 0; i < connections.Count; i++) {
			edges[i] = XMath.XZDistance(connections[i].center.position, center.position);
		}
	}

	void OnDrawGizmos(){
		for (int i = 0; i < connections.Count; i++) {
			if (connections[i] != null) {
				Debug.DrawLine(transform.position, connections[i].transform.position, Color.green);
			}
		}
	}
}
