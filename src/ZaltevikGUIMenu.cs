using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The sliding menu. Its screens sit on a grid of screen-sized positions and the view moves from
/// one to another. Only the current screen takes touches, and none while the view slides.
/// </summary>
public class ZaltevikGUIMenu : MonoBehaviour
{
	// true while the screens slide
	public static bool inAction = false;
	
	private float slideDuration = 0.5f;
	private ZaltevikGUIMenuScreen currentScreen;
	// the grid position shown on the screen
	private Vector2 viewPosition;
	// the screens left, for the back buttons
	private Stack<string> previousScreens = new Stack<string>();
	
	private static ZaltevikGUIMenu g_Instance = null;
	public static ZaltevikGUIMenu instance
	{
		get
		{
			if(g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(ZaltevikGUIMenu)) as ZaltevikGUIMenu;
			}
			return g_Instance;
		}
	}
	
	void Awake()
	{
		// a slide cut short by a scene load must not leave the flag set
		inAction = false;
	}
	
	public void setCurrentScreen(ZaltevikGUIMenuScreen _screen)
	{
		currentScreen = _screen;
		viewPosition = _screen.getScreenPosition();
	}
	
	public ZaltevikGUIMenuScreen getCurrentScreen()
	{
		return currentScreen;
	}
	
	// goes to the screen at once, with no slide
	public void jumpToScreen(string _fromScreenName, string _toScreenName)
	{
		previousScreens.Push(_fromScreenName);
		setCurrentScreen(findScreen(_toScreenName));
	}
	
	// a coroutine: slides from one screen to the other
	public IEnumerator initMoveToScreen(string _fromScreenName, string _toScreenName)
	{
		previousScreens.Push(_fromScreenName);
		yield return moveToScreen(findScreen(_toScreenName));
	}
	
	// a coroutine: slides back to the screen the current one was reached from
	public IEnumerator initMoveBack()
	{
		if(previousScreens.Count > 0)
		{
			yield return moveToScreen(findScreen(previousScreens.Pop()));
		}
	}
	
	private IEnumerator moveToScreen(ZaltevikGUIMenuScreen _screen)
	{
		inAction = true;
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(slideDuration, viewPosition, _screen.getScreenPosition(), null);
		while(!interpo.isFinished())
		{
			viewPosition = interpo.getValueAsVector2();
			yield return null;
		}
		setCurrentScreen(_screen);
		inAction = false;
	}
	
	private ZaltevikGUIMenuScreen findScreen(string _screenName)
	{
		foreach(Object screen in FindSceneObjectsOfType(typeof(ZaltevikGUIMenuScreen)))
		{
			if(screen.GetType().ToString() == _screenName)
				return (ZaltevikGUIMenuScreen)screen;
		}
		return null;
	}
	
	void Update()
	{
		if(!inAction && currentScreen != null)
		{
			currentScreen.processTouch();
		}
	}
	
	// Draws every screen that is at least partly in view, shifted by its distance to the view.
	void OnGUI()
	{
		foreach(Object screen in FindSceneObjectsOfType(typeof(ZaltevikGUIMenuScreen)))
		{
			Vector2 distance = ((ZaltevikGUIMenuScreen)screen).getScreenPosition() - viewPosition;
			if(System.Math.Abs(distance.x) < 1 && System.Math.Abs(distance.y) < 1)
			{
				GUI.BeginGroup(new Rect(distance.x * Screen.width, distance.y * Screen.height, Screen.width, Screen.height));
				((ZaltevikGUIMenuScreen)screen).drawScreen();
				GUI.EndGroup();
			}
		}
	}
}
