using UnityEngine;

public class WaitNLoad : MonoBehaviour {

	float currTime = 0.0f;
	
	//wait 3 seconds
	public float waitTime = 3.0f;
	
	
	// Update is called once per frame
	void Update () {
		
		// Counts scaled time, so a Time.timeScale of 0 would stop the countdown.
		currTime += Time.deltaTime;
		
		//time elapsed = 3 seconds
		if(currTime >= waitTime)
		{
			
			//Load level
			Application.LoadLevel("Menu");
		}
	
	}
}
