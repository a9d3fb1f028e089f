using UnityEngine;
using zaltevik;

/// <summary>
/// Sends the game's statistics as analytics events through the native wrapper. When the network
/// cannot be reached an event is saved in PlayerPrefs, and sendAllSavedData sends the saved ones
/// later.
/// Saved format: ZALTEVIK_STATS_NB_SAVED holds the number of saved events; event i (0-based) is
/// kept in ZALTEVIK_STATS_{i}_CATEGORY, _ACTION, _LABEL (strings) and _VALUE (int).
/// </summary>
public class ZaltevikStatsManager
{
	private const string PREF_NB_SAVED = "ZALTEVIK_STATS_NB_SAVED";
	private const string PREF_EVENT = "ZALTEVIK_STATS_";
	
	private static ZaltevikStatsManager g_Instance = null;
	public static ZaltevikStatsManager instance
	{
		get
		{
			if (g_Instance == null)
			{
				g_Instance = new ZaltevikStatsManager();
			}
			return g_Instance;
		}
	}
	
	/// <summary>
	/// One event per finished level: category "Level", action "World{w}Level{l}", label the
	/// result and the stars ("Win - 2 stars"), value the time played in whole seconds.
	/// _code: 0 win, 1 loss, 2 replay, 3 skip.
	/// </summary>
	public void StartSendLevelData(int _world, int _level, int _nbStar, float _time, int _code)
	{
		string result;
		switch(_code)
		{
			case 0:
				result = "Win";
				break;
			case 1:
				result = "Loss";
				break;
			case 2:
				result = "Replay";
				break;
			default:
				result = "Skip";
				break;
		}
		sendEvent("Level", "World" + _world + "Level" + _level, result + " - " + _nbStar + " stars", (int)_time, ZaltevikWrapper.getInstance().isNetworkReachable());
	}
	
	/// <summary>
	/// The device and the application, one event each: category "Application", action the name of
	/// the data, label its value (the version event also carries the version code as value).
	/// </summary>
	public void StartSendApplicationData()
	{
		ZaltevikWrapper wrapper = ZaltevikWrapper.getInstance();
		bool networkReachable = wrapper.isNetworkReachable();
		sendEvent("Application", "Device UDID", wrapper.getDeviceUDID(), 0, networkReachable);
		sendEvent("Application", "Device model", wrapper.getDeviceModel(), 0, networkReachable);
		sendEvent("Application", "Language", wrapper.getLanguage(), 0, networkReachable);
		sendEvent("Application", "Country", wrapper.getCountry(), 0, networkReachable);
		sendEvent("Application", "Package", wrapper.getPackageName(), 0, networkReachable);
		sendEvent("Application", "Version", wrapper.getVersionName(), wrapper.getVersionCode(), networkReachable);
		sendEvent("Application", "Installer", wrapper.getInstallerPName(), 0, networkReachable);
		sendEvent("Application", "Security", wrapper.getSecurityName(), 0, networkReachable);
	}
	
	// Sends the saved events, oldest first, and forgets them; nothing is done without network.
	public void sendAllSavedData()
	{
		int nbSaved = PlayerPrefs.GetInt(PREF_NB_SAVED, 0);
		if(nbSaved == 0 || !ZaltevikWrapper.getInstance().isNetworkReachable())
		{
			return;
		}
		for(int i = 0; i < nbSaved; i++)
		{
			string key = PREF_EVENT + i;
			ZaltevikWrapper.getInstance().trackEvent(PlayerPrefs.GetString(key + "_CATEGORY"), PlayerPrefs.GetString(key + "_ACTION"), PlayerPrefs.GetString(key + "_LABEL"), PlayerPrefs.GetInt(key + "_VALUE"));
			PlayerPrefs.DeleteKey(key + "_CATEGORY");
			PlayerPrefs.DeleteKey(key + "_ACTION");
			PlayerPrefs.DeleteKey(key + "_LABEL");
			PlayerPrefs.DeleteKey(key + "_VALUE");
		}
		PlayerPrefs.SetInt(PREF_NB_SAVED, 0);
	}
	
	private void sendEvent(string _category, string _action, string _label, int _value, bool _networkReachable)
	{
		if(_networkReachable)
		{
			ZaltevikWrapper.getInstance().trackEvent(_category, _action, _label, _value);
			return;
		}
		// No network: the event is saved after the ones already there.
		int nbSaved = PlayerPrefs.GetInt(PREF_NB_SAVED, 0);
		string key = PREF_EVENT + nbSaved;
		PlayerPrefs.SetString(key + "_CATEGORY", _category);
		PlayerPrefs.SetString(key + "_ACTION", _action);
		PlayerPrefs.SetString(key + "_LABEL", _label);
		PlayerPrefs.SetInt(key + "_VALUE", _value);
		PlayerPrefs.SetInt(PREF_NB_SAVED, nbSaved + 1);
		ZaltevikUtil.showLog("ZaltevikStatsManager: no network, event saved: " + _category + " / " + _action);
	}
}
