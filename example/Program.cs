// The host's part (not the project's): starts the first scene (0, the Spark app's home, unless an
// argument names another, such as MainMenu) and runs frames from commands typed one a line:
//   tap X Y | touch X Y | release | back | wait SECONDS | show | star | win | lose
// show prints what the last frame drew and the names of the scene's objects.
// X and Y are fractions of the screen from its top left. Every log line, scene load, JNI call,
// opened URL and quit is printed as it happens; a line repeated at once is folded into a count.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	private static string lastLine;
	private static int repeats;

	public static int Main(string[] _args)
	{
		EngineHost.output = Print;
		Device.Start(_args.Length > 0 ? _args[0] : "0");
		Flush();

		string line;
		while(!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			try
			{
				Run(words);
			}
			catch(Exception exception)
			{
				Console.WriteLine("? " + line.Trim() + ": " + exception.Message);
			}
			Flush();
		}
		return 0;
	}

	private static float Number(string _word)
	{
		return float.Parse(_word, CultureInfo.InvariantCulture);
	}

	private static void Run(string[] _words)
	{
		switch(_words[0])
		{
			case "tap": Device.Tap(Number(_words[1]), Number(_words[2])); break;
			case "touch": Device.Touch(Number(_words[1]), Number(_words[2])); break;
			case "release": Device.Release(); break;
			case "back": Device.Back(); break;
			case "wait": Device.Wait(Number(_words[1])); break;
			case "show": Show(); break;
			case "star": NextStar().SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>()); Device.Frame(); break;
			case "win": ZaltevikGameManager.instance.finishGameAndWin(); Device.Frame(); break;
			case "lose": ZaltevikGameManager.instance.finishGameAndLose(); Device.Frame(); break;
			default: Console.WriteLine("? commands: tap X Y, touch X Y, release, back, wait SECONDS, show, star, win, lose"); break;
		}
	}

	// the first star of the level still to be taken: a taken star loses its collider
	private static GameObject NextStar()
	{
		for(int i = 1; i <= 3; i++)
		{
			GameObject star = GameObject.Find("Star" + i);
			if(star != null && star.GetComponent<Collider>() != null)
				return star;
		}
		throw new InvalidOperationException("no star left to take");
	}

	private static void Show()
	{
		foreach(GUIDrawn drawn in EngineHost.drawn)
		{
			Console.WriteLine("  " + drawn.kind + " " + drawn.content + " " + drawn.rect
				+ (drawn.alpha < 1 ? " alpha " + drawn.alpha.ToString("0.##", CultureInfo.InvariantCulture) : "")
				+ (drawn.rotation != 0 ? " rotated " + drawn.rotation : ""));
		}
		string names = "";
		foreach(UnityEngine.Object go in UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject)))
			names += (names == "" ? "" : ", ") + go.name;
		Console.WriteLine("  objects: " + names);
	}

	private static void Print(string _line)
	{
		if(_line == lastLine)
		{
			repeats++;
			return;
		}
		Flush();
		Console.WriteLine(_line);
		lastLine = _line;
	}

	private static void Flush()
	{
		if(repeats > 0)
			Console.WriteLine("  (" + repeats + " more times)");
		repeats = 0;
		lastLine = null;
	}
}
