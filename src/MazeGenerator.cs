using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Builds the random tile grid and the waypoint graph, places three swords, and publishes the graph
/// in sThePath.
/// </summary>
public class MazeGenerator : MonoBehaviour {
	
	
	public GameObject[] swords; //sword game object array
	public GameObject[] Tiles; //map composition tiles
	
	/// <summary>
	/// Static, so it holds the previous scene's list until Start replaces it. Lantern keeps seeking
	/// while no start match exists.
	/// </summary>
	public static List<WayPoint> sThePath = new List<WayPoint>(); //the whole list of way points, static to be able to access it from any class
	
	public int width = 5;
	public int height = 5;
	public int tileSize = 10;
	
	public List<WayPoint> path = new List<WayPoint>();
	
	
	 // Use this for initialization
	void Start () {
		
		Screen.showCursor = false; //Hide the Mouse Pointer
		
		//sword spawning points
		//x,y are two random integers from 2 to 4, their signs are flipped per sword to spawn them in different regions, offset by 2.5 from the tile corner
		//spawns diferent swords in different locations
		for(int i = 0; i < 3; i ++)
		{
			
			int x = UnityEngine.Random.Range(2,5);
			int y = UnityEngine.Random.Range(2,5);
			
			if(i == 0)
			{
				x *= -1;
				y *= -1;
			}
			if(i == 1)
			{
				x *= -1;
			}
			// x and y are 2..4; sword 0 gets (-,-), sword 1 (-,+) and sword 2 (+,+). For example
			// x=-3 gives -27.5. swords needs at least three entries.
			Instantiate(swords[i], new Vector3(x*tileSize+2.5f,0.8f,y*tileSize+2.5f), swords[i].transform.rotation);
		}
					
				
	
		//This list of vectors vector tell us where im gonna instantiate stuff
		List<Vector3> positions = new List<Vector3>();
		
		//cycle the x,y plane of our maze
		//every cell of the grid gets a random tile, spreaded all over the general size of the room
		for(int x = -width; x <= width; x ++)
		{
			// With width and height 5 this covers -5..5 on each axis: 121 tiles and 484 waypoints.
			for(int y = -height; y <= height; y++)
			{
				
				Vector3 pos = new Vector3(x*tileSize,0,y*tileSize); //general position of every tile regardless to the tile
				
				int tileIndex = UnityEngine.Random.Range(0,Tiles.Length);//get a random integer to pick a tile among various
				//(it changes from 0 to x, where x is the total number of different tiles)
				Instantiate(Tiles[tileIndex], pos, Tiles[tileIndex].transform.rotation); //instantiate the tile in the specified position with the same rotation as the tiles already have
				
				
				
				//since every tile is 10x10m, and we want our way points to be a square (where each way point is more or less in the middle of the square) and one way point from another 5 meters away
				//in the x axis and 5 meters away in the y axis, we add an offset of (+2.5m/-2.5m) to the x axis and (+2.5m/-2.5m) to the y axis
				
				//each tile gets 4 way points around its position pos
				positions.Add(new Vector3(2.5f, 1.5f, 2.5f) + pos);
				positions.Add(new Vector3(-2.5f, 1.5f, 2.5f) + pos);
				positions.Add(new Vector3(-2.5f, 1.5f, -2.5f) + pos);
				positions.Add(new Vector3(2.5f, 1.5f, -2.5f) + pos);
				
			}
		}
		
		//connect each way point with the way points that are close enough and not blocked by a wall
		foreach(Vector3 pos in positions)
		{
			//the idea is just to add neighbors in the pos list
			WayPoint wp = new WayPoint(pos);
			
			foreach(Vector3 otherPos in positions)
			{
				if(pos != otherPos)
				{
					// Waypoints form a 5 m grid, so 8.0 keeps axis neighbours (5) and diagonals
					// (about 7.07) but not points 10 apart. The ray drops links that cross a
					// collider.
					if(Vector3.Distance(pos,otherPos) <= 8.0f && !Physics.Raycast(pos,Vector3.Normalize(otherPos - pos),Vector3.Distance(pos,otherPos)))
					{
						
						
						// Each neighbour is a new object holding only the position, which is why
						// Lantern looks it up in the path by position.
						wp.AddNeighbor(new WayPoint(otherPos));
				
					}
					
				
				}
				
				
				
			
			}
			
			// Points with no reachable neighbour are left out of the path.
			if(wp.neighbors.Count>0)
			path.Add(wp);
			
		}
	
		sThePath = path;
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach(WayPoint wp in path)
		{
			wp.Update(); //calls the update of every way point
		}
	
	}
}
