using UnityEngine;

//This class applies to both the health and ammo packs
public class Item : MonoBehaviour {


	
	float timeAlive = 0.0f; //Time Alive
	float maxTimeAlive = 120.0f; //Lifetime in seconds
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Uses scaled time, so items do not age while the game is paused.
		timeAlive += Time.deltaTime;
		
		//Check if the item has outlived its lifetime
		if(timeAlive >= maxTimeAlive)
		{
			
			//destroy whichever game object
			Destroy(this.gameObject);
		}
	
	}
}
