// The caller's part of the zaltevik framework: the small subclasses a game writes.
using UnityEngine;

public class GameMenuWorld : ZaltevikMenuWorld
{
	public override void preDefineScreen()
	{
		base.preDefineScreen();
		// Runs the base definition first, then passes four colours for the world texts.
		setTextWorldColor(new Color[] { Color.white, Color.yellow, Color.green, Color.magenta });
	}

	public override void onWorldPressed(object _cmd)
	{
		// The command is the tile's 0-based index, and CURRENT_WORLD is 1-based, so tile 0 selects
		// world 1.
		ZaltevikGameManager.CURRENT_WORLD = (int)_cmd + 1;
		((ZaltevikMenuLevel)FindObjectOfType(typeof(ZaltevikMenuLevel))).updateLevelSelectionScreen();
		// The level screen is refreshed before the slide starts, so it already shows the chosen
		// world's levels when it comes into view.
		StartCoroutine(ZaltevikGUIMenu.instance.initMoveToScreen(screenName, ZaltevikMenuLevel.screenName));
	}
}

public class GameMenuLevel : ZaltevikMenuLevel
{
	public override void onLevelPressed(object _cmd)
	{
		ZaltevikGameManager.CURRENT_LEVEL = (int)_cmd + 1;
		// Builds a scene name such as "World2Level1" for tile 0 of world 2, which matches a name
		// registered by Scenes.AddAll.
		ZaltevikUIManager.instance.startLoadLevel("World" + ZaltevikGameManager.CURRENT_WORLD + "Level" + ZaltevikGameManager.CURRENT_LEVEL);
	}
}

public class GameManager : ZaltevikGameManager
{
	public override void gameStart()
	{
		gameMode = GAME_MODE.RUNNING;
	}
}

public class GameStar : ZaltevikStarScript
{
	public override bool checkStarCollision(Collider other)
	{
		// A star is taken only by the object named "Player", the name BuildLevel gives the player.
		return other.gameObject.name == "Player";
	}
}
