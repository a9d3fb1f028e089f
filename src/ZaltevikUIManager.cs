using UnityEngine;

/// <summary>
/// One instance, kept across scenes: the app screens' scene-loading flag, the GUI skin of the
/// labels and the level loads of the game manager.
/// </summary>
public class ZaltevikUIManager : MonoBehaviour
{
	// set by whoever starts a scene load, cleared by the loaded screen's Start
	public bool isSceneLoading = false;
	
	private GUISkin guiSkin;
	
	private static ZaltevikUIManager g_Instance = null;
	public static ZaltevikUIManager instance
	{
		get
		{
			if(g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(ZaltevikUIManager)) as ZaltevikUIManager;
				if(g_Instance == null)
				{
					g_Instance = new GameObject("ZaltevikUIManager").AddComponent<ZaltevikUIManager>();
				}
			}
			return g_Instance;
		}
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// The labels' skin in its plainest form: the three label styles, by name and font size.
	/// </summary>
	public GUISkin getGUISkin()
	{
		if(guiSkin == null)
		{
			guiSkin = new GUISkin();
			guiSkin.name = "ZaltevikSkin";
			guiSkin.customStyles = new GUIStyle[] { createStyle("SmallLabel", 14), createStyle("MediumLabel", 20), createStyle("BigLabel", 28) };
		}
		return guiSkin;
	}
	
	private GUIStyle createStyle(string _name, int _fontSize)
	{
		GUIStyle style = new GUIStyle();
		style.name = _name;
		style.fontSize = _fontSize;
		return style;
	}
	
	public void startLoadLevel(string _levelName)
	{
		Application.LoadLevel(_levelName);
	}
}
