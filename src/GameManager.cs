using UnityEngine;

/// <summary>
/// Every maxTime seconds this spawns one ammo pack, health pack or spider. It also owns the pause
/// state, which it applies through Time.timeScale and the cursor.
/// </summary>
public class GameManager : MonoBehaviour {
	
	public GameObject ammo;					//ammo pack game object
	public GameObject heal;					//health pack game object
	public GameObject spider;				//spider game object
	float elapsed = 0.0f;					//time elapsed
	//Time in Seconds until the game manager creates a new spider, ammo, or health pack
	float maxTime = 10.0f;					
	/// <summary>
	/// Ambient light level set by the pause slider, kept in 0 to 0.3. It is shown as gamma*100, so
	/// 0.155 reads as 15.
	/// </summary>
	float gamma = 0.155f; 
	
	
	bool paused = false;
					
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Time.deltaTime is scaled by Time.timeScale, so this timer stands still while paused.
		elapsed += Time.deltaTime;			//update the time elapsed
		
		//Check to see if it's time to spawn something new
		if(elapsed >= maxTime)
		{
			// Reset to zero instead of subtracting maxTime, so at most one spawn happens per frame
			// and any overshoot is dropped.
			elapsed = 0;
			Spawn();
		}
		
		
		
		
		//Check to see if the game is paused or not
		if(paused)
		{
			
			//exit state to get out of pause menu and hide the mouse pointer
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// The Back button in OnGUI leaves the pause with the same three steps, so keep
				// both places in step.
				paused = false;
				Screen.showCursor = false;	
				Time.timeScale = 1.0f;
			}
			
		}else{
			//Paused the game, showed the mouse pointer
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				paused = true;
				Screen.showCursor = true;	
				Time.timeScale = 0.0f; //stop the time, so spawns, item timers and the lantern wait
			}
			
		}
		
		
	
	}
	
	
	/// <summary>
	/// Picks a cell x,y in -4..4, with a 0 replaced by 1..4, so a spawn never lands on the centre
	/// row or column. Position is cell*10 plus a 2.5 corner offset, e.g. x=-3 with sign_x=-2.5
	/// gives -32.5.
	/// </summary>
	void Spawn()
	{
		
		//Gets two random integers into the variables "x" and "y"
		//Random.Range(-4,5) means that the integer is selected from -4 inclusive to 5 exclusive. So the number could be -4,-3,-2,-1,0,1,2,3 or 4
		float x = Random.Range(-4,5);
		float y = Random.Range(-4,5);
		
		if(x == 0)
		{
			//With the range -4 to 4 we could get x=0 which means to create a new object in the middle of our map
			//so if by chance x == 0, makes x to be an integer from 1 to 5, exclusive (we don't want 5)
			x = Random.Range(1,5);
		}
		if(y == 0)
		{
			//Same here but for y
			y = Random.Range(1,5);
		}
		
		
		//The idea is to get one random integer, (pow) which could be 1,2, or 3
		//If pow == 1 spawn an ammo crate
		//else if pow == 2 spawn a heal crate
		//else spawn the spider
		//For percentages purposes we need more resolution, so we let "pow" be an integer from 1 to 10
		int pow = Random.Range(1,11);
		

		
		//we don't want it to spawn on the intersection of two walls, so we add a little offset of plus/minus 2.5 (from a 5x5 square in the middle of the path)
		float sign_x = 2.5f;
		float sign_y = 2.5f;
		
		// whichSigns is 1..8: 3-4 flip both signs, 5-6 flip only y, and 1-2 and 7-8 flip only x.
		int whichSigns = Random.Range(1,9);
		//we randomize the sign (it could be -2.5 or +2.5)
		if(whichSigns > 2 && whichSigns <= 4)
		{
			sign_x *= -1;
			sign_y *= -1;
		}else if(whichSigns > 4 && whichSigns <= 6)
		{
			sign_y *= -1;
		}else
		{
			sign_x *= -1;
		}
		
		
		//if pow is 1 2 or 3, spawn ammo crate in a defined location (x,0.2,y)
		if(pow <= 3)
		{
			
			// pow is 1..10: 1-3 gives ammo (30%), 4-6 gives heal (30%) and 7-10 gives a spider
			// (40%).
			Instantiate(ammo,new Vector3(x*10 + sign_x,0.2f,y*10+sign_y),ammo.transform.rotation);
		}
		//else if pow is 4 5 or 6, spawn heal crate in a defined location (x,0.2,y)
		else if(pow > 3 && pow <= 6)
		{
			
			Instantiate(heal,new Vector3(x*10 + sign_x,0.2f,y*10+sign_y),heal.transform.rotation);
		}
		else
		{
		
			
			//else spawn spider in a defined location (x,0.0,y) which means that the physical model has to be at 0,0,0 from the object
			Instantiate(spider,new Vector3(x*10+sign_x,0.0f,y*10+sign_y),spider.transform.rotation);
		}
	}
	
	//GUI for, Brigthness
	void OnGUI()
	{
		//If we are in the pause menu
		if(paused)
		{
			
			//Make the mouse pointer appear so it's less difficult to click on uknown place
			Screen.showCursor = true;
			
			//Brigthness adjustment
			//gamma is a global variable that helps us manipulate the light
			//gamma goes from 0 at Minimum (black) to 0.3 at Maximum
			//y = 100 for show in 100th place
			//x has a little offset to print it 100 pixels away from the center of the screen like what should be x position = Screen.width/2 - 100
			//always make sure width and height of the gui element are multiple of 4 to avoid weird shape deformation
			gamma = GUI.HorizontalSlider( new Rect( Screen.width/2-100, 100, 200, 60 ), gamma, 0, 0.3f);
			// The cast truncates, so a slider at 0.155 shows 15 and the full range reads 0 to 30.
			int num = (int)(gamma*100);
			GUI.Box(new Rect(Screen.width/2-100, 75, 200, 25), "Brightness: "+num);
			//Selecting ambient light as the light affect that we want to alter, and depending on the slider position
			//print darker or lighter, the main flashlight of the character stills the same
			RenderSettings.ambientLight = new Color(gamma,gamma,gamma,1.0f);
			
			//Back at area about the buttom, width and height of the element should be multiple of 4, always check different screen size
			if(GUI.Button(new Rect(Screen.width/2-100, Screen.height-150, 200, 60), "Back"))
				{
					paused = false;
					Screen.showCursor = false;
					Time.timeScale = 1.0f;
					
				}
			
		}
	}
	
	//a level loaded while paused gets its time back
	void OnDestroy()
	{
		// Time.timeScale is global and outlives the scene, so without this the next level would
		// start frozen.
		Time.timeScale = 1.0f;
	}
	
	public void Caught()
	{
		// Called by Lantern once its stare down has lasted maxWaitTime.
		Application.LoadLevel("Caught");
	}
}
