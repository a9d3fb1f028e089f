using UnityEngine;
using System.Collections;

/// <summary>
/// The framework's log switch and a real-time wait for coroutines.
/// </summary>
public class ZaltevikUtil
{
	public enum LOG_LEVEL { NORMAL, WARNING, ERROR }
	
	// when false, showLog prints nothing
	public static bool displayLogs = true;
	
	public static void showLog(string _message)
	{
		showLog(_message, LOG_LEVEL.NORMAL);
	}
	
	public static void showLog(string _message, LOG_LEVEL _logLevel)
	{
		if(!displayLogs)
			return;
		
		switch(_logLevel)
		{
			case LOG_LEVEL.WARNING: Debug.LogWarning(_message); break;
			case LOG_LEVEL.ERROR: 	Debug.LogError(_message); 	break;
			default: 				Debug.Log(_message); 		break;
		}
	}
	
	/// <summary>
	/// Yield it from a coroutine: it waits on real time, so a zero time scale does not hold it.
	/// </summary>
	public static IEnumerator WaitForSecRealtime(float _time)
	{
		float end = Time.realtimeSinceStartup + _time;
		while(Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
	}
}
