/*
 * Runs a single level's lifecycle and the progress bookkeeping around it. Awake sets INIT and
 * calls the gameAwake hook. Start, a coroutine, resets the outcome, stars and timer, hides the ad,
 * resets the pause manager, waits 0.2 s, starts the ambience loop and only then calls gameStart.
 * Subclasses end a RUNNING round through finishGameAndWin or finishGameAndLose, and Update turns
 * BEFORE_END into FINISHED in a single frame, sending stats and saving progress on a win. Level,
 * world and star counts live in static fields shared with the menu scenes, and the navigation
 * methods build scene names from them.
 */
using UnityEngine;
using System.Collections;

public class ZaltevikGameManager : MonoBehaviour 
{		

	public static int CURRENT_LEVEL = 0;
	public static int CURRENT_WORLD = 0;
	
	public static int NB_WORLD = 4;
	public static int NB_LEVEL_PER_WORLD = 20;
	/// <summary>
	/// Three quarters of a world's levels at three stars each: with 20 levels, (20*3)/4 = 15, times
	/// 3 gives 45. Integer division rounds down, and since static initializers run in textual
	/// order, NB_LEVEL_PER_WORLD must stay declared above this; changing it at runtime does not
	/// update this value.
	/// </summary>
	public static int NB_STAR_TO_UNLOCK_WORLD = ((NB_LEVEL_PER_WORLD*3) / 4) * 3;
	
	public static int NB_STAR_TAKEN = 0;

	public enum GAME_MODE
	{
		INIT,
		RUNNING,
		BEFORE_END,
		FINISHED
	}
	public static GAME_MODE gameMode;	
	
	public enum GAME_STATE
	{
		NONE,
		LOST,
		WON,
		WON_WORLD
	}
	public static GAME_STATE gameState;	

	private float mElapsedTime;
	/// <summary>
	/// Delay handed to the GUI manager when the end popup starts; it stays 0 unless
	/// setTimeToWaitBeforePopup is called before the round ends.
	/// </summary>
	private float timeToWaitBeforePopup;
	
		
	private static ZaltevikGameManager g_Instance = null;
    public static ZaltevikGameManager instance
	{
		
        // Searches the scene once and caches the result; if none is found it logs, returns null
        // and searches again on the next access.
        get
        {
            // if there is no instance already set, attempt to locate an instance
            if (g_Instance == null)
            {
                // Find an instance of this script type.
                g_Instance = FindObjectOfType(typeof(ZaltevikGameManager)) as ZaltevikGameManager;
                if (g_Instance == null)
                {
                    ZaltevikUtil.showLog("Could not locate an ZaltevikGameManager object. You have to have exactly one GameManager in the scene.");
                }
            }

            return g_Instance;
        }
    }
	
	public virtual void gameAwake()
	{
	
	}
	
	public virtual void gameStart()
	{
	
	}
	
	public virtual void gameUpdate()
	{
		
	}
	
	public void setTimeToWaitBeforePopup(float _timeToWait)
	{
		timeToWaitBeforePopup = _timeToWait;
	}
	
	
	// Use this for initialization
	void Awake ()
	{		
		gameMode = GAME_MODE.INIT;
		gameAwake();
	}
	
	// Use this for initialization
	IEnumerator Start ()
	{		
		gameState = GAME_STATE.NONE;
		NB_STAR_TAKEN = 0;
		mElapsedTime = 0.0f;	
		ZaltevikAdManager.instance.HideAd();	
		ZaltevikPauseManager.instance.resetPauseManager();
		yield return ZaltevikUtil.WaitForSecRealtime(0.2f);		
		ZaltevikAudioManager.instance.PlaySound("ambiance_loop", ZaltevikAudioManager.SOUND_TYPE.LOOP);
		gameStart();
	}	
	
	public void finishGameAndWin()
	{
		// Only a RUNNING round can end, so the first outcome sticks and later calls do nothing
		// until the mode is RUNNING again.
		if(gameMode == GAME_MODE.RUNNING)
		{					
			gameState = GAME_STATE.WON;
			gameMode = GAME_MODE.BEFORE_END;
		}		
	}
	
	
	public void finishGameAndLose()
	{
		if(gameMode == GAME_MODE.RUNNING)
		{						
			gameState = GAME_STATE.LOST;
			gameMode = GAME_MODE.BEFORE_END;
		}
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// While paused or after the round, Escape asks for the exit popup; otherwise it acts like
		// the pause button.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(ZaltevikPauseManager.isPaused || gameMode == GAME_MODE.FINISHED)
			{
				zaltevik.ZaltevikWrapper.getInstance().launchExitPopUp();
			}
			else
			{
				GetComponent<ZaltevikGameGUIManager>().onPauseButtonPressed(null);
			}
		}
		if(gameMode == GAME_MODE.RUNNING)
		{
			gameUpdate();		
			// Play time grows only while RUNNING and is zeroed in FINISHED, so the reported time
			// leaves out the end phase.
			mElapsedTime += Time.deltaTime;
			return;
		}
		if(gameMode == GAME_MODE.BEFORE_END)
		{			
			gameUpdate();
			GetComponent<ZaltevikGameGUIManager>().StartShowPopup(timeToWaitBeforePopup);
			ZaltevikPauseManager.instance.enabled = false;
			// The last stats argument is 1 for a loss and 0 for a win; skipCurrentLevel sends 3
			// and replayLevel sends 2.
			int _lostCount = (gameState == GAME_STATE.LOST)?1:0;
			ZaltevikStatsManager.instance.StartSendLevelData(CURRENT_WORLD, CURRENT_LEVEL, NB_STAR_TAKEN, mElapsedTime, _lostCount);
			if(gameState == GAME_STATE.WON)
			{					
				// Progress is saved only on a win: stars for the level first, then max level and
				// max world.
				ZaltevikAccountDataManager.instance.updateNbStarForLevel(CURRENT_WORLD, CURRENT_LEVEL, NB_STAR_TAKEN);
				ZaltevikAccountDataManager.instance.updateMaxLevel(CURRENT_WORLD, CURRENT_LEVEL);
				ZaltevikAccountDataManager.instance.updateMaxWorldAfterWorldWon(CURRENT_WORLD, CURRENT_LEVEL);
				ZaltevikAccountDataManager.instance.updateMaxWorldFromGameNbStar();
			}	
			ZaltevikConstants.MESSAGE_LOST = "Damn! I've lost at World "+CURRENT_WORLD+" Level "+CURRENT_LEVEL;
			ZaltevikConstants.MESSAGE_WIN = "Yes! I've won at World "+CURRENT_WORLD+" Level "+CURRENT_LEVEL;
			gameMode = GAME_MODE.FINISHED;
			return;
		}		
		if(gameMode == GAME_MODE.FINISHED)
		{
			gameUpdate();
			mElapsedTime = 0.0f;
		}
	}
	

	public void setAllObjectsToKinematic()
	{
		// Freezes physics by making every scene GameObject that has a Rigidbody kinematic.
		object[] objects = FindSceneObjectsOfType(typeof(GameObject));
		foreach (object o in objects)
		{  		   		    		
		    GameObject obj = (GameObject)o;
			if(obj.rigidbody)
			{
				obj.rigidbody.isKinematic = true;				
			}
			
		}
	}
	
	/// <summary>
	/// Records the level with zero stars and runs the same unlock updates as a win, except
	/// updateMaxWorldFromGameNbStar, then loads the next level.
	/// </summary>
	public void skipCurrentLevel()
	{		
		ZaltevikStatsManager.instance.StartSendLevelData(CURRENT_WORLD, CURRENT_LEVEL, NB_STAR_TAKEN, mElapsedTime, 3);	
		ZaltevikAccountDataManager.instance.updateNbStarForLevel(CURRENT_WORLD, CURRENT_LEVEL, 0);
		ZaltevikAccountDataManager.instance.updateMaxLevel(CURRENT_WORLD, CURRENT_LEVEL);
		ZaltevikAccountDataManager.instance.updateMaxWorldAfterWorldWon(CURRENT_WORLD, CURRENT_LEVEL);
		goToNextLevel();
	}

	
	public void goToHomeScreen()
	{
		ZaltevikAudioManager.instance.DestroyAllSounds();
		// Tells the main menu to open straight on the level list.
		ZaltevikMenuLevel.jumpToLevel = true;
		ZaltevikUIManager.instance.startLoadLevel("MainMenu");
	}
	
	public void replayLevel()
	{
		ZaltevikStatsManager.instance.StartSendLevelData(CURRENT_WORLD, CURRENT_LEVEL, NB_STAR_TAKEN, mElapsedTime, 2);
		ZaltevikUIManager.instance.startLoadLevel("WORLD"+CURRENT_WORLD+"LEVEL"+CURRENT_LEVEL);
	}
	
	public void goToNextLevel()
	{
		// After a won world the menu opens on the world list; otherwise CURRENT_LEVEL is advanced
		// before the name is built, so World 1 Level 5 loads "World1Level6".
		if(gameState == GAME_STATE.WON_WORLD)
		{
			ZaltevikMenuWorld.jumpToWorld = true;
			ZaltevikUIManager.instance.startLoadLevel("MainMenu");
		}
		else
		{
			CURRENT_LEVEL++;		
			ZaltevikUIManager.instance.startLoadLevel("World"+CURRENT_WORLD+"Level"+CURRENT_LEVEL);
		}
	}
	
	
	public virtual void onGamePaused()
	{
	}
	
	
	public virtual void onGameUnPaused()
	{
	}
	
}
