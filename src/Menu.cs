/*
 * Draws the title screen on every GUI pass: a full-screen background, the title image and label,
 * and a Play button that loads the "Main" scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public Texture2D bg;
	public Texture2D title;
	public GUIStyle titleStyle;
	public GUIStyle myStyle;
	
	void OnGUI()
	{
	
		// Drawn first so that the title and the button paint over it.
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),bg);
		//Title
		GUI.DrawTexture(new Rect(Screen.width/2 - 275, 20, 550, 400), title);
		GUI.Label(new Rect(Screen.width/2 - 275, 20, 550, 300), "The Maze of Halls",titleStyle);
		
		//Play Button
		if(GUI.Button( new Rect( Screen.width/2-100, 300, 200, 60 ), "Play", myStyle))
		{
			Application.LoadLevel("Main");
			
		}
	
	}

}
