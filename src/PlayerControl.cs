using UnityEngine;

/// <summary>
/// Handles the flashlight, reloading, firing and pickups through a centre-screen ray, hit points
/// and the HUD.
/// </summary>
public class PlayerControl : MonoBehaviour {


	public Texture2D bulletTex;
	Light flashLight;
	public Texture2D xHair;
	
	public Texture2D sword1;
	public Texture2D sword2;
	public Texture2D sword3;
	
	public AudioClip pickup;
	public AudioClip fire;
	public AudioClip reload;
	
	Rect xRect;
	
	
	bool swordOne = false;
	bool swordTwo = false;
	bool swordThree = false;
	
	int maxAmmo = 50;
	/// <summary>
	/// currAmmo is capped at maxHoldAmmo; anything above goes to extraAmmo, which nothing here
	/// caps.
	/// </summary>
	int maxHoldAmmo = 10;
	int currAmmo = 0;
	int extraAmmo = 0;
	
	int hp = 10;
	
	
	// Use this for initialization
	void Start () {
		
		//Get the focus light which provides us of illumination
		flashLight = (Light)GetComponentInChildren(typeof(Light));
		
		// Computed once, so the crosshair keeps this position if the screen size changes later.
		xRect = new Rect(Screen.width/2 - 15, Screen.height/2 -15, 30,30);
	
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
			
		
		//Check if "Tab" key has been pressed from the keyboard so the player can turn on/off the flashlight
		if(Input.GetKeyDown(KeyCode.Tab))
		{
			//if the light is on and I press the "Tab" key turn off
			if(flashLight.enabled == true)
			{
				flashLight.enabled = false;
			}else{
				//if the light is off and I press the "Tab" key turn on
				flashLight.enabled = true;
			}
				
		}
		
		
		//reloading with the right mouse button, don't reload the entire ammo storage
		if(Input.GetKeyDown(KeyCode.Mouse1))
		{
			// For example currAmmo 3 and extraAmmo 12 give sum 15, so 10 are loaded and 5 stay
			// spare. With extraAmmo 4, sum 7 loads 7 and leaves 0.
			int sum = currAmmo + extraAmmo;
			if(sum >= maxHoldAmmo)
			{
				currAmmo = maxHoldAmmo; 
				extraAmmo = sum - maxHoldAmmo;
				
				//Reload sound
				this.audio.clip = reload;
				this.audio.Play();
				
			}else if(extraAmmo > 0)
			{
				currAmmo = sum;
				extraAmmo = 0;
				this.audio.clip = reload;
				this.audio.Play();
				
				
			}else {
				//can't reload cause he has no reload ammo
			}
			
		}
		
		

		// Pickups and shots both use one ray from the screen centre with no length limit, so items
		// are collected by clicking them at any range in view.
		RaycastHit hit;
			
			
		//if mouse click, apply a firing logic using a ray cast. 
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{//Raycast rays are just lines projected from certain position to certain direction
			
			//depending on the hit (what I touch/shoot/collide) I should perform the respective hit method
			//f.e: if I hit the health pack the player get more life... etc
			
			
			if(Physics.Raycast(Camera.mainCamera.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2,0)),out hit))
			{
				//gets the tag of the object hit
				if(hit.transform.tag == "swordOne")
				{
					swordOne = true;
					Destroy(hit.transform.gameObject);
				}else if(hit.transform.tag == "swordTwo")
				{
					swordTwo = true;
					Destroy(hit.transform.gameObject);
				}else if(hit.transform.tag == "swordThree")
				{
					swordThree = true;
					Destroy(hit.transform.gameObject);
				}else if(hit.transform.tag == "ammo")
				{
					// For example 8 + 10 = 18 leaves 10 loaded and adds 8 to extraAmmo.
					currAmmo += 10;
					if(currAmmo > maxHoldAmmo)
					{
						extraAmmo += (currAmmo - maxHoldAmmo);
						currAmmo = maxHoldAmmo;
					}
					//sfx
					this.audio.clip = pickup;
					this.audio.Play();
					
					Destroy(hit.transform.gameObject);
				}else if(hit.transform.tag == "heal")
				{
					
					// Capped at 10, so healing at 9 only reaches 10.
					hp += 2; //add 2 hit points to the character
					if(hp > 10) // makes max 10;
						hp = 10;
					Destroy(hit.transform.gameObject);
				}else if(hit.transform.tag == "monster")
				{
					Debug.Log("Hit Monster");
					// With no ammo, clicking a monster, an egg or a wall does nothing and plays
					// nothing.
					if(currAmmo > 0) //if we have ammo to fire, fire, otherwise say hello and you die
					{
						currAmmo --; //remove one ammo in every shot
						// Objects tagged "monster" need a Spider component, or script is null.
						Spider script = (Spider)hit.transform.gameObject.GetComponent(typeof(Spider));
						script.Attack();
						
						this.audio.clip = fire;
						this.audio.Play();
						
						
					}else{
						//play nothing audio
					}
				}
				else if(hit.transform.tag == "egg")
				{
					Debug.Log("Hit Egg");
					
					//the player also can send back those eggs using his shotgun
					if(currAmmo > 0)
					{
						currAmmo --;//remove one ammo in every shot
						
						
						
						
						SpiderEgg script = (SpiderEgg)hit.transform.gameObject.GetComponent (typeof(SpiderEgg));
						script.Hit();
						
					}
					
					
				}else if(hit.transform.tag == "chest")
				{
					
					// The chest only reacts once all three swords are held, and clicking it never
					// costs ammo.
					if(swordOne && swordTwo && swordThree)
					{
						Application.LoadLevel("Victory");
							
					}
					
					
						
					
				}else //if none of the above I just miss
				{
					//play shotgun sound hitting wall
					//remove ammo one shot
					
					if(currAmmo > 0)
					{
						currAmmo --;//remove one ammo in every shot
						
						//audio
						this.audio.clip = fire;
						this.audio.Play();
					}
					
				}
			}
		}
		
		
		
		//when the player runs out of hit points, load the death scene
		if(hp <= 0)
		{
			
			// Checked every frame after input, so damage from eggs in this frame counts too.
			Application.LoadLevel("Dead");
			
		}
	
	}
	
	void OnGUI()
	{
		//We print right in the middle of the screen a crosshair area
		GUI.DrawTexture(xRect,xHair);
		
		if(swordOne == true)
			GUI.DrawTexture(new Rect(10,10,30, 100), sword1);
		
		if(swordTwo == true)
			GUI.DrawTexture(new Rect(10+40,10,30, 100), sword2);
		
		if(swordThree == true)
			GUI.DrawTexture(new Rect(10+80,10,30, 100), sword3);
		
		GUI.Label(new Rect(Screen.width - 115, Screen.height-55,110, 50),"Extra Ammo: x"+extraAmmo);
		
		
		
		//We print one texture per one single bullet that we have, otherwise we won't get a visual feedback of the ammo that we have
		for(int i = 0; i < currAmmo; i ++)
		{
			// Bullet icons stack upward 34 px apart (32 high plus a 2 px gap); for example i=2
			// sits at Screen.height - 102.
			GUI.DrawTexture( new Rect(5, Screen.height - 34 - (32*i + 2*i), 64, 32), bulletTex);
		}
		
		//Printing health points
		GUI.Label(new Rect(Screen.width-110, 10 , 100, 25), "HP: "+hp);
		
	
	}
	
	
	//called everytime the player controller collides with another game object
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		
		if(hit.transform.tag == "egg")//if the object that hits me has the tag: "egg" then
		{
			Debug.Log("I Hit an Egg");
			Destroy(hit.gameObject); //I have to destroy the egg
			// Touching an egg through the character controller costs 2 hp.
			Hit(); //decrease 2 hp (from the total of 10)
			
		}
	}
	
	public void Hit()
	{
		//-2 hp
		hp -= 2;
		
	}
	
	public bool IsLightOn()
	{
		if(flashLight.enabled == true)
			return true;
		else return false;
	}
}
