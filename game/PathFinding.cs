/*
 * Runs an A* search over NavArea connections, with both step cost and heuristic taken as XZ
 * distance between area centres. The lists and score maps are fields rebuilt on each Find call,
 * and ReconstructPath reads the parents that Find leaves. The result is null when either end is
 * null or the goal cannot be reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathFinding {
	
	private List<NavArea> openList;
	private List<NavArea> closedList;
	private Dictionary<NavArea, float> gScore;
	private Dictionary<NavArea, float> hScore;
	private Dictionary<NavArea, float> fScore;
	private Dictionary<NavArea, NavArea> parents;

	public List<NavArea> Find (NavArea p_start, NavArea p_end)
	{
		if (p_start == null || p_end == null) {
			return null;
		}
		
		closedList = new List<NavArea>();
		openList = new List<NavArea>();
		
		gScore = new Dictionary<NavArea, float>();
		fScore = new Dictionary<NavArea, float>();
		hScore = new Dictionary<NavArea, float>();
		parents = new Dictionary<NavArea, NavArea>();
		
		openList.Add(p_start);
		gScore[p_start] = 0;
		// The straight-line distance is never more than any chain of centre-to-centre steps, so
		// the route returned is shortest by this measure.
		hScore[p_start] = XMath.XZDistance(p_start.center.position, p_end.center.position);
		fScore[p_start] = gScore[p_start] + hScore[p_start];
		
		while (openList.Count > 0) {
			// Linear search for the lowest fScore in the open list.
			NavArea bestArea = p_start;
			float min = float.PositiveInfinity;
			for (int i = 0; i < openList.Count; i++) {
				// Strict less-than means ties keep the earliest area in the open list.
				if (fScore[openList[i]] < min) {
					min = fScore[openList[i]];
					bestArea = openList[i];
				}
			}
			
			// The goal is tested when chosen, not when found, so a cheaper route found later can
			// still replace it. When start equals end, the path holds only that area.
			if (bestArea == p_end) {
				return ReconstructPath(p_end);
			}
			
			openList.Remove(bestArea);
			closedList.Add(bestArea);
			
			for (int i = 0; i < bestArea.connections.Count; i++) {
				NavArea currentNeightbourd = bestArea.connections[i];
				
				// Closed areas are never reopened.
				if (closedList.Contains(currentNeightbourd)) {
					continue;
				}

				float tentativeGscore = gScore[bestArea] + XMath.XZDistance(bestArea.center.position, currentNeightbourd.center.position);
				
				bool isBetter = false;
				
				// A new neighbour always takes this route, an open one only if strictly cheaper.
				// For example, gScore 2 plus a step of 3 gives 5, which replaces a stored 6 and
				// resets the parent.
				if (!openList.Contains(currentNeightbourd)) {
					openList.Add(currentNeightbourd);
					isBetter = true;
				} else if (tentativeGscore < gScore[currentNeightbourd]){
					isBetter = true;
				} else {
					isBetter = false;
				}
				
				if (isBetter) {
					parents[currentNeightbourd] = bestArea;
					gScore[currentNeightbourd] = tentativeGscore;
					hScore[currentNeightbourd] = XMath.XZDistance(p_end.center.position, currentNeightbourd.center.position);
					fScore[currentNeightbourd] = gScore[currentNeightbourd] + hScore[currentNeightbourd];
				}
					
			}
		}
		
		// The open list ran out without choosing the goal.
		return null;
	}
	
	/// <summary>
	/// Follows parents from the end, so the list runs from the goal back to the start, both
	/// included.
	/// </summary>
	private List<NavArea> ReconstructPath (NavArea p_end)
	{
		List<NavArea> path = new List<NavArea>();
		
		NavArea lastNode = p_end;
		
		while (true) {
			path.Add(lastNode);
			
			if (parents.ContainsKey(lastNode)) {
				lastNode = parents[lastNode];
			} else {
				break;
			}
		}
		
		return path;
	}
}
