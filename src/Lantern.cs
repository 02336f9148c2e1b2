using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Patrols the waypoint graph in MazeGenerator.sThePath one edge at a time: pick a neighbour, turn
/// to it for one second, then move to it. It switches to STARE_DOWN when it sees the player, and
/// GameManager.Caught follows after maxWaitTime.
/// </summary>
public class Lantern : MonoBehaviour {
	
	public Vector3 startPos; //starting position in Lantern
	
	//information about the next way point (the one im going to right now), the current way point (the one that im leaving) 
	//and the previous way point (the one I left before)
	public WayPoint nextWP,currWP,prevWP;
	
	public float elapsedTime = 0.0f; //elapsed time when moving
	public float speed = 0.2f; //a little fraction (0.2) to show that the moving is not a fast/sudden move
	/// <summary>
	/// elapsedTime is used as the Lerp factor; with speed 0.2 and maxTime 1, each edge takes 5
	/// seconds of scaled time.
	/// </summary>
	public float maxTime = 1.0f; //interpolation value at which the next way point is reached
	
	//different states of the system
	public enum LanternState{PATROL_SEEKING, PATROL_MOVING, ROTATING, STARE_DOWN, NONE};
	public LanternState lState; //Current state
	
	//A list with all the points it has already visited
	List<WayPoint> passedPoints = new List<WayPoint>();
	
	Quaternion currRot,nextRot; //for the rotation of the body
	float currRotTime = 0.0f; //rotationtime
	float maxRotTime = 1.0f; //one second
	
	GameObject player; //get the player, to get his position
	float caughtTime = 0.0f;
	float maxWaitTime = 2.0f;
	
	GameManager gm;
	
	// Use this for initialization
	void Start () {
		
		lState = LanternState.PATROL_SEEKING;
		// The start waypoint is found by Vector3 == on this position, so the lantern has to be
		// placed on a waypoint position or it keeps seeking.
		startPos = this.transform.position; //startPos refers to a waypoint in the lantern state so it always starts from that position
		player = GameObject.FindGameObjectWithTag("Player");
		// Needs an object named "GameManager" carrying a GameManager component, or this line
		// throws.
		gm = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//Check in what state the system is
		switch(lState)
		{
			//PATROL_SEEKING; the lantern is looking for a waypoint to move
			case LanternState.PATROL_SEEKING: 
				{
				
					//If the current waypoint is empty, this is the first time and I need to assign to it the current waypoint where the lanern is right now
				if(currWP == null)
				{
					
					//it assigns in "currWP" the correct waypoint information where the lantern is located
					foreach(WayPoint wp in MazeGenerator.sThePath)
					{
						// If several entries share the position, the last one wins.
						if(wp.myPosition == startPos)
						{
							currWP = wp;
							passedPoints.Add(wp);
							
						}
					}
						
					//if the lantern already has its current waypoint, we have to move it towards to a new current waypoint
				}else{
					
						//First we check if the waypoint has a neighbor (one way point should be connected at least with one more waypoint)
						if(currWP.neighbors.Count > 0)
						{
							
							//Select a neighbor waypoit randomly, may be the same neighbor to move backwards
							int whichWay = UnityEngine.Random.Range(0,currWP.neighbors.Count);
						
						
							//Than we search in the path list "sThePath" for the neighbor waypoint  
							nextWP = null;
							foreach(WayPoint wp in MazeGenerator.sThePath)
							{
								// Entries in neighbors are separate WayPoint objects made in
								// MazeGenerator, so the match is by position. The path entry found
								// here carries the real neighbour list.
								if(wp.myPosition == currWP.neighbors[whichWay].myPosition)
								{
									
									//set in the next waypoint the selected waypoint from the "currWP" list Of Neighbors
									nextWP = wp;
									passedPoints.Add(wp);
									
								}
							
							}
							
							//a neighbor that is not in the path has no way on, so pick again in the next frame
							if(nextWP == null)
								break;
						
						//initialize the rotation time 
						currRotTime = 0.0f;
						
						//change state of the system to rotating
						lState = LanternState.ROTATING;
						
						//get the current rotation and the next rotation to perform the Quaternion Lerp (soft rotation between this two values)
						currRot = this.transform.rotation;
						// Aimed from the current position, which equals currWP after a finished
						// move.
						nextRot = Quaternion.LookRotation(nextWP.myPosition - this.transform.position);
						
						
						}
				
					}
				
				break;
			}
				
				
				
				
				//in this state the lantern is trying to rotate to look towards the waypoint
				//this is important, so the patrol seems more random
				case LanternState.ROTATING:
				
				//Add time
				currRotTime += Time.deltaTime;
				
				//If the time for rotating has finished means maxRotTime (1 second)
				if(currRotTime >= maxRotTime)
				{
					
					//Stop rotating, put the rotation value to 1 second
					currRotTime = maxRotTime;
					
					//and get ready for moving towards the way point
					lState = LanternState.PATROL_MOVING;
				}
				
					// currRotTime (0 to 1 s) is used directly as the Lerp factor, which only spans
					// the full turn because maxRotTime is 1.
					this.transform.rotation = Quaternion.Lerp(currRot,nextRot,currRotTime);
			
				
				break;
				
				
				//While we are still moving on the path
			case LanternState.PATROL_MOVING:
				
				//elapsedTime of the movement * speed (0.2) to make a little approximation to simulate no fast movement
				elapsedTime += Time.deltaTime * speed;
				
				//if the elapsed Time is greater than maxTime, clamp it so the lerp stops exactly at the next waypoint
				if(elapsedTime >= maxTime)
				{
					// Clamping makes the equality test below exact, so arrival is always detected.
					elapsedTime = maxTime;
				}
				
				//lerp between (at both axes to make a straight movement) the current waypoint to the next waypoint
				//it goes from 0 (the first waypoint) to 1 (the second waypoint), so the lerp function gives you a smooth interpoaltion from 0 to 1
				//the trick is that when the lerp results in 1 it means that it reaches the waypoint
				this.transform.position = Vector3.Lerp(currWP.myPosition,nextWP.myPosition,elapsedTime);
				
				
				//if lerp == 1 (when it arrived to the waypoint). you need to change the current waypoint with the next waypoint
				//this has to be in this way because the lantern has to go from the very first point to the last point in the path randomly
				//not depending on the last movement, it has to be as natural as possible
				if(elapsedTime == maxTime)
				{
					//update the way points
					prevWP = currWP; //prevWP is the same as currWP 
					currWP = nextWP; //currWP becomes the destination point
					// Resetting here lets the next edge start its Lerp at 0.
					elapsedTime = 0.0f; //reset the elapsed time		
					lState = LanternState.PATROL_SEEKING; //again go the the searching state for pathing view
				}
				//if the player is too close to the thing, drop the patrol and stare down the player
				if(PlayerIsTooClose())
					lState = LanternState.STARE_DOWN;
				
				break;
				
				
			case LanternState.STARE_DOWN:
				
				// Each frame the lantern is put one unit in front of the player, so it follows
				// them. No case leaves STARE_DOWN.
				this.transform.position = player.transform.position + player.transform.forward;
				this.transform.LookAt(player.transform.position);
			
				// Scaled time, so the wait pauses with the game. Once it is reached, Caught is
				// called on every frame, not once.
				caughtTime += Time.deltaTime; //caughtTime controls how long it stays attacking the player until the game manager is notified that the player has died (get caught by the lantern
				//if it stays more than 2 seconds stare down it means that the player has died
				if(caughtTime >= maxWaitTime)
					gm.Caught();
					
				break;
		}
	}
	
	//returns true when the lantern sees the player at close range, or at medium range while the player's light is on
	bool PlayerIsTooClose()
	{
		//very close (in front)
		if(Vector3.Distance(player.transform.position, this.transform.position) < 10.0f)
		{
			// LookAt turns the lantern even when the ray then misses, so this check also changes
			// its facing during a patrol.
			this.transform.LookAt(player.transform);
			RaycastHit hit;
			// The ray has no length limit and reports the first collider, so a wall in between
			// fails the tag test.
			if(Physics.Raycast(this.transform.position, Vector3.Normalize(player.transform.position - this.transform.position),out hit))
			{
				if(hit.transform.tag == "Player")
				{
					
					return true;
				}
				else return false;
			}else return false;
		}
		else if(Vector3.Distance(player.transform.position, this.transform.position) < 15.0f) //medium range
		{
			
			
			
			//we'll try to get the component of the flux of the light from the player
			PlayerControl plCon = (PlayerControl)player.GetComponent(typeof(PlayerControl));
			
			this.transform.LookAt(player.transform);
			RaycastHit hit;
			if(Physics.Raycast(this.transform.position, Vector3.Normalize(player.transform.position - this.transform.position),out hit))
			{
				
				
				if(hit.transform.tag == "Player") //if the lantern sees the player (Raycast)
				{
					// At medium range a sighting only counts while the player's flashlight is on.
					// plCon is null if the Player-tagged object has no PlayerControl.
					if(plCon.IsLightOn()==true) //if the light from the player is turned on
					{
						
						return true; //when the light is on set the lanter in "rampage" mode and stare the player
					}else
						return false;//else keep the patrol state
					
				}
				else return false;//else keep the patrol state
			
			}else return false;
		
		}
		else return false; //too far away, keep the patrol state
	
	}
}
