using UnityEngine;
using System.Collections.Generic;

//WayPoint class which is in charge to store each waypoint information and its neighbor points
public class WayPoint {
	
	/// <summary>
	/// The position is what Lantern matches on, since neighbour entries are separate objects.
	/// </summary>
	public Vector3 myPosition;
	
	//List of neighbor waypoints from the current way point
	public List<WayPoint> neighbors = new List<WayPoint>();
	
	public WayPoint(Vector3 pos)
	{
		myPosition = pos;
	}
	
	public void AddNeighbor(WayPoint wp)
	{
		//a way to add neighbors to an specifc way point
		neighbors.Add(wp);
		
		
	}
	
	public void Update()	//per-frame update of the way point
	{
		//We are not going to draw anything here
	}
	
}
