// The host's part (not the project's): plays the Android device for the engine stand-in. It
// sets the platform, the screen and the wrapper's device path, hands in the scene list, and
// turns taps, touches, the back key and waits into frames.
using UnityEngine;

public static class Device
{
	public const int ScreenWidth = 800;
	public const int ScreenHeight = 480;
	public const float FrameStep = 1f / 30f;

	private static Vector2 touchPosition;
	private static bool touching;

	public static void Start(string _firstScene)
	{
		EngineHost.Reset();
		Application.platform = RuntimePlatform.Android;
		zaltevik.ZaltevikWrapper.compileFromEditor = false;
		Screen.width = ScreenWidth;
		Screen.height = ScreenHeight;
		touching = false;
		Scenes.AddAll();
		int index;
		if(int.TryParse(_firstScene, out index))
			Application.LoadLevel(index);
		else
			Application.LoadLevel(_firstScene);
		Frame();
	}

	public static void Frame()
	{
		EngineHost.Frame(FrameStep);
	}

	// x and y are fractions of the screen from its top left; touches count from the bottom left
	private static Vector2 ToScreen(float _x, float _y)
	{
		return new Vector2(_x * ScreenWidth, (1 - _y) * ScreenHeight);
	}

	// a touch that begins this frame and ends the next
	public static void Tap(float _x, float _y)
	{
		Touch(_x, _y);
		Release();
	}

	public static void Touch(float _x, float _y)
	{
		touchPosition = ToScreen(_x, _y);
		touching = true;
		EngineHost.SetTouches(new Touch(TouchPhase.Began, touchPosition));
		Frame();
		EngineHost.SetTouches(new Touch(TouchPhase.Stationary, touchPosition));
	}

	public static void Release()
	{
		if(touching)
			EngineHost.SetTouches(new Touch(TouchPhase.Ended, touchPosition));
		touching = false;
		Frame();
		EngineHost.SetTouches();
	}

	public static void Back()
	{
		EngineHost.ReleaseKey(KeyCode.Escape);
		Frame();
	}

	public static void Wait(float _seconds)
	{
		for(float waited = 0; waited < _seconds - FrameStep / 2; waited += FrameStep)
			Frame();
	}
}
