using UnityEngine;

/// <summary>
/// Flies in a straight line toward where the player stood when it spawned; the direction never
/// changes after Start.
/// </summary>
public class SpiderEgg : MonoBehaviour {
	
	Vector3 direction;
	
	float speed = 10.0f;
	float maxTime = 10.0f;
	/// <summary>
	/// Two shots from the player destroy the egg.
	/// </summary>
	int hp = 2;
	float elapsed = 0.0f;
	
	GameObject player;
	
	
	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		direction = Vector3.Normalize(player.transform.position - this.transform.position);
		
		this.transform.LookAt(player.transform.position);
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		 
		// Scaled time, so eggs freeze while the game is paused.
		this.transform.position += direction * Time.deltaTime * speed ;
		
		elapsed += Time.deltaTime;
		
		//After 10 seconds they are already deleted, unless they collide with something in the game
		if(elapsed >= maxTime)
		{
			Destroy(this.gameObject);
		}
		
					
	}
	
	//Just get hit by him and eventually destroy this object
	//Just adding one more for the ability to send back those eggs
	public void Hit()
	{
		//remove the number opf hit points that i have
		hp --;
		
		//when those become 0, destory the thing
		if(hp <= 0)
		{
			Destroy(this.gameObject);
			
		}
	
	}
	
	
	//when the egg collides with something in the game
	void OnCollisionEnter(Collision other)
	{
		//if it's with the wall, destroy
		if(other.transform.tag == "wall")
		{
			Debug.Log("Hit Wall:");
			Debug.Log(other.transform.name+" at "+other.transform.position);
			
			Destroy(this.gameObject);
			
			//if it's with Player just make him loose life
		}else if(other.transform.tag == "Player")
		{
			
			//we need to get the player and manipulate his life N times
			//Therefore we have to get the component player control
			PlayerControl script = (PlayerControl)other.transform.gameObject.GetComponent(typeof(PlayerControl));
			// Costs the player 2 hp through PlayerControl.Hit.
			script.Hit();
			
			Debug.Log ("Hit Player");
			Destroy(this.gameObject);
		}
	}
}
