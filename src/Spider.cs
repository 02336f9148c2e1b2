using UnityEngine;


//STATE enum
enum SpiderState{IDLE,AGRESSIVE,FORCED,DEAD};

/// <summary>
/// Starts IDLE: beyond 13 m it idles, from 10 to 13 m it faces the player, and within 10 m it turns
/// AGRESSIVE. AGRESSIVE and FORCED spit eggs, dropping back to IDLE beyond 10 m and 15 m
/// respectively. DEAD waits, then drops loot.
/// </summary>
public class Spider : MonoBehaviour {
	
	SpiderState state;
	public GameObject egg;
	float timeAlive = 0.0f;
	
	GameObject player;
	public GameObject ammo; 
	public GameObject heal;
	
	
	/// <summary>
	/// Starting at maxTime makes the first egg fly on the first attacking frame with no wait; the
	/// resets at 994 and 1037 do the same.
	/// </summary>
	float elapsed = 2.0f;
	float maxTime = 2.0f; //the time between the spider's hypnotic shots
	float maxTimeAlive = 120.0f;
	
	/// <summary>
	/// Only updated in IDLE, AGRESSIVE and FORCED, so Attack uses the value from the last of those
	/// frames.
	/// </summary>
	public float distance;
	
	int hp = 5;
	
	
	// Use this for initialization
	void Start () {
		
		state = SpiderState.IDLE;
		player = GameObject.FindGameObjectWithTag("Player");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		

		switch(state)
		{
			case SpiderState.IDLE:
				
				// Only IDLE ages the spider, so the lifetime runs only while it is idle.
				timeAlive += Time.deltaTime;
				
				//Check if the spider has outlived its lifetime
				if(timeAlive >= maxTimeAlive)
				{
					//destroy whichever game object
					Destroy(this.gameObject);
				}
				//If the player is too far away, just iddle
				distance = Vector3.Distance(this.transform.position,player.transform.position);
				if(distance > 13.0f)
				{
					this.animation.Play("iddle"); //keep the iddle animation
					
				}else if(distance <= 13.0f && distance > 10.0f)//if the player has ho close (aggresive) distance
				{
					//activate attention mode and look at the player position
					this.animation.Play("awareness");
					
					//this is to turn it only on the x axis, not the y and z axis so it won't wink/tilt depending on the player height
					Vector3 orPos = new Vector3(player.transform.position.x,this.transform.position.y,player.transform.position.z);
					this.transform.LookAt(orPos);
					
				}else if(distance <= 10.0f) //close range
				{
					//state changes to aggressive and starts fireing at the player
					state = SpiderState.AGRESSIVE;
				}
				
				break;
				
			// elapsed only grows while attack_Melee2 is not playing, so the gap between eggs is
			// the animation length plus maxTime.
			case SpiderState.AGRESSIVE: //just apply the well known code from IDLE but in a different state
				
				//active animation (attack melee 2) spiting eggs
				
				//Turn the character towards the player
				
				//this is to turn it only on the x axis, not the y and z axis so it won't wink/tilt depending on the player height
				Vector3 orPos2 = new Vector3(player.transform.position.x,this.transform.position.y,player.transform.position.z);
				this.transform.LookAt(orPos2);
				
				//check if the animation is playing, if yes, don't do anything, otherwise
				if(!this.animation.IsPlaying("attack_Melee2"))
				{
					//elapsed time
					elapsed += Time.deltaTime;
					
					//lapse of time in which it whats to spawn an egg, not all the time but with a certain frequency (two seconds))
					if(elapsed >= maxTime)
					{
						//reset the timer
						elapsed = 0;
					
						//play animation
						this.animation.Play("attack_Melee2");
					
						//Spit eggs (Spawn in front of the character physic object)
						Instantiate(egg, this.transform.position+Vector3.up, egg.transform.rotation);
					
					}
				}
				
				//apply the same IDLE rules
				
				//If the player is too far away, go back to idle
				distance = Vector3.Distance(this.transform.position,player.transform.position);
				if(distance > 10.0f)
				{
					state = SpiderState.IDLE; //Go back to the state IDLE
					elapsed = maxTime; //Reset the time counter
				}
				
				break;
				
			case SpiderState.FORCED:
				
				//active animation (attack melee 2) spiting eggs
				
				//Turn the character towards the player
				
				//this is to turn it only on the x axis, not the y and z axis so it won't wink/tilt depending on the player height
				Vector3 orPos3 = new Vector3(player.transform.position.x,this.transform.position.y,player.transform.position.z);
				this.transform.LookAt(orPos3);
				
				//check if the animation is playing, if yes, don't do anything, otherwise
				if(!this.animation.IsPlaying("attack_Melee2"))
				{
					//elapsed time
					elapsed += Time.deltaTime;
					
					//lapse of time in which it whats to spawn an egg, not all the time but with a certain frequency (two seconds))
					if(elapsed >= maxTime)
					{
						//reset the timer
						elapsed = 0;
					
						//play animation
						this.animation.Play("attack_Melee2");
					
						//Spit eggs (Spawn in front of the character physic object)
						Instantiate(egg, this.transform.position+Vector3.up, egg.transform.rotation);
					
					}
				}
				
				//apply the same IDLE rules
				
				//If the player is too far away, go back to idle
				distance = Vector3.Distance(this.transform.position,player.transform.position);
				if(distance > 15.0f)
				{
					state = SpiderState.IDLE; //Go back to the state IDLE
					elapsed = maxTime; //Reset the time counter
				}
				
				break;
				
				
				
				
				
			// elapsed was set to 0 in Attack, so loot drops maxTime (2 s) after the killing shot.
			case SpiderState.DEAD: 
				//dying animation
				
				//make a little delay so the player can see him getting dead
				elapsed += Time.deltaTime;
				
				if(elapsed >= maxTime)
				{
				
					int num = Random.Range(1,11);
					// num is 1..10: 1-5 gives ammo, 9-10 gives heal and 6-8 gives nothing.
					if(num <= 5)
					{
						//spawn ammo pack, 50% probability
						Instantiate(ammo, this.transform.position+new Vector3(0,0.2f,0),ammo.transform.rotation);
						
					}else if(num > 8)
					{
						//spawn life pac, 20% probability
						Instantiate(heal, this.transform.position+new Vector3(0,0.2f,0),heal.transform.rotation);
						
					}else{
						//do nothing, 30% probability
					}
					//destroy himself (this.gameObject)
					Destroy(this.gameObject);
					
				}
				break;
		}
	}
	
	//Get Attacked
	public void Attack()
	{
		//if he's right here
		if(distance < 15.0f)
		{
			
			// Shots only count within 15 m. A hit switches to FORCED, which keeps attacking out to
			// 15 m. With hp 5 the fifth hit kills.
			state = SpiderState.FORCED; //it turns that now a provoked state so he attacks the player like the aggressive state
			hp -= 1; //remove one hit point
			if(hp <= 0)
			{
				state = SpiderState.DEAD; //he's finally destroyed
				
				this.animation.Play("death");  //play death animation once
				elapsed = 0.0f; //so when it dies, it waits a very little time and then it dissapers from the screen (game model destory)
				
			}
		}
	}
}
