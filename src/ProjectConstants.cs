/*
 * Holds compile-time string constants for service keys and product naming; being const, each value
 * is copied into the code that uses it at compile time.
 */
using UnityEngine;

public class ProjectConstants : MonoBehaviour
{
	public const string facebookKey = "YOUR_FACEBOOK_APP_ID";
	public const string admobAndroidKey = "YOUR_ADMOB_ANDROID_ID";
	public const string admobiOSKey = "YOUR_ADMOB_IOS_ID";
	public const string analyticsKey = "YOUR_ANALYTICS_TRACKING_ID";

	public const string productName = "HeavenHell";
	public const string buildProductName = "HeavenHell";
	public const string shortProductName = "heavenhell";
}
