// Test helpers: each test starts the example's device at a scene, as a fresh process would
// (the project's static state back to its starting values), and reads what the engine
// stand-in printed and drew.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fixture
{
	protected static void Start(string _scene)
	{
		SetStatic(typeof(MenuScreen), "mEffectPosition", 0);
		MenuScreen.currentEffect = 0;
		SparkWrapper.isAdEnabled = true;
		ParticlesManager.isScreenTouched = false;
		ZaltevikUtil.displayLogs = true;
		ZaltevikGUIUtil.debug = false;
		SetStatic(typeof(ZaltevikMenuCenter), "firstLaunch", true);
		ZaltevikMenuCenter.zaltevikAccountLaunched = false;
		ZaltevikMenuWorld.jumpToWorld = false;
		ZaltevikMenuLevel.jumpToLevel = false;
		SetStatic(typeof(ZaltevikStarScript), "shouldInitStar", true);
		ZaltevikGameManager.CURRENT_WORLD = 0;
		ZaltevikGameManager.CURRENT_LEVEL = 0;
		ZaltevikGameManager.NB_STAR_TAKEN = 0;
		ZaltevikGameManager.gameState = ZaltevikGameManager.GAME_STATE.NONE;
		ZaltevikPauseManager.isPaused = false;
		// the wrappers look up the Java side on their first call, in the mode of that moment
		SetStatic(typeof(zaltevik.ZaltevikWrapper), "instance", null);
		SetStatic(typeof(SparkWrapper), "instance", null);
		// a release within 0.1 s of the last accepted one is ignored by every image button
		EngineHost.Frame(0.2f);
		Device.Start(_scene);
	}

	private static void SetStatic(System.Type _type, string _field, object _value)
	{
		_type.GetField(_field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, _value);
	}

	// a tap followed by enough time for the next one to count
	protected static void Tap(float _x, float _y)
	{
		Device.Tap(_x, _y);
		Device.Wait(0.1f);
	}

	protected static List<string> Drawn()
	{
		List<string> contents = new List<string>();
		foreach(GUIDrawn drawn in EngineHost.drawn)
			contents.Add(drawn.content);
		return contents;
	}

	protected static List<string> Printed(string _kind)
	{
		List<string> lines = new List<string>();
		foreach(string line in EngineHost.printed)
		{
			if(line.StartsWith(_kind + ": "))
				lines.Add(line.Substring(_kind.Length + 2));
		}
		return lines;
	}

	protected static int Count(List<string> _list, string _item)
	{
		return _list.FindAll(delegate(string item) { return item == _item; }).Count;
	}

	protected static T Find<T>() where T : Component
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}
}
