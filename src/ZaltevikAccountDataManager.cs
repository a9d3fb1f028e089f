using UnityEngine;
using System.Collections;
using zaltevik;

/// <summary>
/// Keeps the player's progress in PlayerPrefs and refreshes the world and level selection
/// screens from it, with the account's sync status. Worlds and levels are 1-based here, as in
/// ZaltevikGameManager. Kept across scenes.
/// Keys: WORLD{w}LEVEL{l}_NB_STAR (best stars of a level), WORLD{w}_NB_STAR and GAME_NB_STAR
/// (totals), WORLD{w}MAX_LEVEL (level tile i opens when i <= it), MAX_WORLD (world tile i opens
/// when i <= it).
/// </summary>
public class ZaltevikAccountDataManager : MonoBehaviour
{
	public enum STATUS
	{
		DONE,
		LOADING,
		ERROR,
		NO_ACCOUNT
	}
	
	// Set by the menu screens; a scene load destroys them and they then compare == null.
	private ZaltevikMenuLevel mMenuLevel;
	private ZaltevikMenuWorld mMenuWorld;
	
	private static ZaltevikAccountDataManager g_Instance = null;
	public static ZaltevikAccountDataManager instance
	{
		get
		{
			// if there is no instance already set, find one in the scene or create it
			if (g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(ZaltevikAccountDataManager)) as ZaltevikAccountDataManager;
				if (g_Instance == null)
				{
					g_Instance = new GameObject("ZaltevikAccountDataManager").AddComponent<ZaltevikAccountDataManager>();
				}
				DontDestroyOnLoad(g_Instance.gameObject);
			}
			return g_Instance;
		}
	}
	
	public void setMenuLevelSelection(ZaltevikMenuLevel _menuLevel)
	{
		mMenuLevel = _menuLevel;
	}
	
	public void setMenuWorldSelection(ZaltevikMenuWorld _menuWorld)
	{
		mMenuWorld = _menuWorld;
	}
	
	#region Profile
	
	/// <summary>
	/// Shows the loading status, then, one frame later, the account status and the progress saved
	/// in PlayerPrefs on both menus. The level tiles are built locked: this refresh opens them.
	/// </summary>
	public void StartGetProfile()
	{
		if(mMenuLevel != null)
		{
			mMenuLevel.setStatusTextAndTexture(STATUS.LOADING);
		}
		StartCoroutine(getProfile());
	}
	
	private IEnumerator getProfile()
	{
		// The menu screens all run their Start in the same frame: wait for the next one so that
		// every screen is built before it is refreshed.
		yield return null;
		
		STATUS status = STATUS.DONE;
		if(!ZaltevikWrapper.getInstance().isAccountCreated())
		{
			status = STATUS.NO_ACCOUNT;
		}
		else if(!ZaltevikWrapper.getInstance().isNetworkReachable())
		{
			status = STATUS.ERROR;
		}
		
		if(mMenuLevel != null)
		{
			mMenuLevel.setStatusTextAndTexture(status);
			mMenuLevel.updateLevelSelectionScreen();
		}
		if(mMenuWorld != null)
		{
			mMenuWorld.updateWorldSelectionScreen();
		}
	}
	
	#endregion
	
	#region Progress
	
	// Keeps the level's best star count; the world and game totals grow by the improvement only.
	public void updateNbStarForLevel(int _world, int _level, int _nbStar)
	{
		string levelKey = "WORLD" + _world + "LEVEL" + _level + "_NB_STAR";
		int oldNbStar = PlayerPrefs.GetInt(levelKey, 0);
		if(_nbStar <= oldNbStar)
		{
			return;
		}
		int improvement = _nbStar - oldNbStar;
		PlayerPrefs.SetInt(levelKey, _nbStar);
		
		string worldKey = "WORLD" + _world + "_NB_STAR";
		PlayerPrefs.SetInt(worldKey, PlayerPrefs.GetInt(worldKey, 0) + improvement);
		PlayerPrefs.SetInt("GAME_NB_STAR", PlayerPrefs.GetInt("GAME_NB_STAR", 0) + improvement);
	}
	
	// Level l done: the tile of index l (level l+1) opens.
	public void updateMaxLevel(int _world, int _level)
	{
		string key = "WORLD" + _world + "MAX_LEVEL";
		if(_level > PlayerPrefs.GetInt(key, 0))
		{
			PlayerPrefs.SetInt(key, _level);
		}
	}
	
	// The world's last level done: the tile of index w (world w+1) opens and the game goes back
	// to the world screen (goToNextLevel reads WON_WORLD).
	public void updateMaxWorldAfterWorldWon(int _world, int _level)
	{
		if(_level != ZaltevikGameManager.NB_LEVEL_PER_WORLD)
		{
			return;
		}
		if(_world > PlayerPrefs.GetInt("MAX_WORLD", 0))
		{
			PlayerPrefs.SetInt("MAX_WORLD", _world);
		}
		ZaltevikGameManager.gameState = ZaltevikGameManager.GAME_STATE.WON_WORLD;
	}
	
	// Every NB_STAR_TO_UNLOCK_WORLD stars in the game open one more world, up to the last one.
	public void updateMaxWorldFromGameNbStar()
	{
		int maxWorld = PlayerPrefs.GetInt("GAME_NB_STAR", 0) / ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD;
		if(maxWorld > ZaltevikGameManager.NB_WORLD - 1)
		{
			maxWorld = ZaltevikGameManager.NB_WORLD - 1;
		}
		if(maxWorld > PlayerPrefs.GetInt("MAX_WORLD", 0))
		{
			PlayerPrefs.SetInt("MAX_WORLD", maxWorld);
		}
	}
	
	#endregion
}
