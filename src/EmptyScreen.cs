/*
 * Blank menu screen that stores its type name in screenName, sets position (0,0), and draws and
 * handles nothing.
 */
using UnityEngine;
using zaltevik;

public class EmptyScreen : ZaltevikGUIMenuScreen {
	public static string screenName;
	
	public override void defineScreen ()
	{
		screenName = this.GetType().ToString();
		
		setScreenPosition(0,0); 
	}
	 
	public override void initScreen ()
	{
	}
	
	public override void processTouch ()
	{
	}
	
	public override void drawScreen ()
	{
	}
}
