using UnityEngine;

/// <summary>
/// A screen of the sliding menu, placed on the menu's grid by setScreenPosition. defineScreen
/// runs in Awake and initScreen in Start, so every screen has its name before any screen inits.
/// ZaltevikGUIMenu draws the screens and hands the touches to the current one.
/// </summary>
public class ZaltevikGUIMenuScreen : MonoBehaviour
{
	private Vector2 screenPosition;
	
	void Awake()
	{
		defineScreen();
	}
	
	void Start()
	{
		initScreen();
	}
	
	public virtual void defineScreen()
	{
		preDefineScreen();
	}
	
	public virtual void initScreen()
	{
		preInitScreen();
		postInitScreen();
	}
	
	public virtual void processTouch()
	{
		preProcessTouch();
	}
	
	public virtual void drawScreen()
	{
		preDrawScreen();
		postDrawScreen();
	}
	
	public virtual void preDefineScreen() {}
	public virtual void preInitScreen() {}
	public virtual void postInitScreen() {}
	public virtual void preDrawScreen() {}
	public virtual void postDrawScreen() {}
	public virtual void preProcessTouch() {}
	
	// (column, row) on the menu's grid of screens
	public void setScreenPosition(float _x, float _y)
	{
		screenPosition = new Vector2(_x, _y);
	}
	
	public Vector2 getScreenPosition()
	{
		return screenPosition;
	}
	
	// back buttons: slide back to the screen this one was reached from
	protected void onBackButtonPressed(object _cmd)
	{
		StartCoroutine(ZaltevikGUIMenu.instance.initMoveBack());
	}
}
