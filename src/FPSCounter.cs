/*
 * Shows an approximate frame rate near the bottom centre of the screen, averaged over half-second
 * windows and drawn with the GUI skin from ZaltevikUIManager.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour {
	
	float updateInterval = 0.5f;
	float accum = 0.0f;
	int frames = 0;
	float timeleft;
	
	Rect fpsRect;
	
	void Start ()
	{
	    timeleft = updateInterval;
	    fpsRect = new Rect(Screen.width*.5f - 75, (Screen.height -35), 200, 40);
	}
	
	void Update ()
	{
	    timeleft -= Time.deltaTime;
	    if( timeleft <= 0.0 )
	    {
	        timeleft = updateInterval;
	        accum = 0.0f;
	        frames = 0;
	    }
	
	    // Each frame adds timeScale/deltaTime, e.g. 60 at 60 fps with timeScale 1, and the label
	    // divides the sum by frames to get the window's mean.
	    accum += Time.timeScale / Time.deltaTime;
	    ++frames;
	}
	
	void OnGUI ()
	{
		GUI.skin = ZaltevikUIManager.instance.getGUISkin();
		GUI.Label(fpsRect, "FPS : " + (accum/frames).ToString("f2"));
	}
}
