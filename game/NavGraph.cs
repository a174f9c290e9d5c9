/*
 * At Start, fills nodes with the NavArea of each direct child, in child order; a child without one
 * leaves a null entry.
 */
using UnityEngine;

public class NavGraph : MonoBehaviour {
	[HideInInspector]
	public NavArea[] nodes;
	
	void Start () {
		nodes = new NavArea[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			nodes[i] = transform.GetChild(i).GetComponent<NavArea>();
		}
	}
}
