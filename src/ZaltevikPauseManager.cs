using UnityEngine;
using System.Collections;

/// <summary>
/// Pauses the game by stopping the time scale. Kept across scenes; callers read and set its
/// enabled flag to allow or refuse pausing (disabled once a level is finished).
/// </summary>
public class ZaltevikPauseManager : MonoBehaviour
{
	public static bool isPaused = false;
	
	private static ZaltevikPauseManager g_Instance = null;
	public static ZaltevikPauseManager instance
	{
		get
		{
			// if there is no instance already set, find one in the scene or create it
			if (g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(ZaltevikPauseManager)) as ZaltevikPauseManager;
				if (g_Instance == null)
				{
					g_Instance = new GameObject("ZaltevikPauseManager").AddComponent<ZaltevikPauseManager>();
				}
				DontDestroyOnLoad(g_Instance.gameObject);
			}
			return g_Instance;
		}
	}
	
	public void PauseGame()
	{
		isPaused = true;
		Time.timeScale = 0.0f;
	}
	
	public void UnPauseGame()
	{
		isPaused = false;
		Time.timeScale = 1.0f;
	}
	
	// Called at each level start: pausing is allowed again and the game runs.
	public void resetPauseManager()
	{
		enabled = true;
		UnPauseGame();
	}
}
