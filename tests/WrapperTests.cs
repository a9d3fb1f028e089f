/*
 * Checks the wrapper singleton in its two modes and the Spark wrapper. In device mode, each
 * wrapper call should reach the fake AndroidJNI with its arguments and read its results from
 * `answers`. In editor mode, the wrapper should return fixed values and make no JNI calls. Fresh
 * clears the private `instance` field so that the next getInstance builds a wrapper in the chosen
 * mode. Each wrapper test ends by rebuilding a device-mode instance so later tests get one.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using zaltevik;

public class WrapperTests : Fixture
{
	// a wrapper built as on a first call in that mode (the singleton reads the mode when it is made)
	private static ZaltevikWrapper Fresh(bool _editor)
	{
		ZaltevikWrapper.compileFromEditor = _editor;
		// Without clearing this field, getInstance would return the wrapper already built,
		// possibly in the other mode, and the flag set above would have no effect.
		typeof(ZaltevikWrapper).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		return ZaltevikWrapper.getInstance();
	}

	private static void CallEveryVoid(ZaltevikWrapper _wrapper)
	{
		_wrapper.launchExitPopUp();
		_wrapper.createBanner(1, 80);
		_wrapper.createBanner(1, 80, 2, 3, 4, 5);
		_wrapper.showBanner();
		_wrapper.hideBanner();
		_wrapper.launchZaltevikAccount();
		_wrapper.shareOnFacebook("pic", "link", "desc", "msg");
		_wrapper.shareOnTwitter("tweet");
		_wrapper.showPopupDisableBanner("p", "l", "d", "m", "t");
		_wrapper.sendEmail();
		_wrapper.sendFeedback();
		_wrapper.trackEvent("cat", "act", "lab", 9);
		_wrapper.launchZaltevikReferenceList();
		_wrapper.launchRatePopup();
		_wrapper.searchMarketForApplication("com.game");
	}

	[Fact]
	public void DeviceCallsReachJniWithTheirArguments()
	{
		Start("0");
		// Keys are the JNI member names; BOTTOM and IAB_MRECT supply the static constants asserted
		// just below.
		AndroidJNI.answers["BOTTOM"] = 80;
		AndroidJNI.answers["IAB_MRECT"] = 3;
		AndroidJNI.answers["getDeviceId"] = "id-42";
		AndroidJNI.answers["getCountry"] = "FR";
		AndroidJNI.answers["isAccountCreated"] = true;
		AndroidJNI.answers["getVersionCode"] = 7;
		try
		{
			ZaltevikWrapper wrapper = Fresh(false);
			Assert.Equal(80, ZaltevikWrapper.ANDROID_AD_BOTTOM);
			Assert.Equal(3, ZaltevikWrapper.ANDROID_IAB_MRECT);
			// Dropping calls recorded so far leaves only the calls made from here on for the final
			// comparison.
			AndroidJNI.calls.Clear();
			CallEveryVoid(wrapper);
			Assert.Equal("id-42", wrapper.getDeviceUDID());
			Assert.Equal("FR", wrapper.getCountry());
			Assert.True(wrapper.isAccountCreated());
			Assert.Equal(7, wrapper.getVersionCode());
			wrapper.getDeviceModel();
			wrapper.getLanguage();
			wrapper.getSecurityName();
			wrapper.getPackageName();
			wrapper.getVersionName();
			wrapper.getInstallerPName();
			wrapper.isNetworkReachable();
			wrapper.isBannerRemoved();
			// The expected list follows call order, and some names differ from the wrapper's:
			// hideBanner sends postHideBanner(0), launchZaltevikAccount sends startSocialActivity,
			// and getPackageName sends getAppPackageName.
			Assert.Equal(new[] {
				"startExitPopUp()", "postCreateBanner(1, 80)", "postCreateBanner(1, 80, 2, 3, 4, 5)", "postShowBanner()",
				"postHideBanner(0)", "startSocialActivity()", "shareOnFacebook(\"pic\", \"link\", \"desc\", \"msg\")",
				"shareOnTwitter(\"tweet\")", "postShowPopupDisableBanner(\"p\", \"l\", \"d\", \"m\", \"t\")", "sendEmail()",
				"sendFeedback()", "trackEvent(\"cat\", \"act\", \"lab\", 9)", "displayZaltevikReferenceList()",
				"postShowRatePopup()", "searchMarketForApplication(\"com.game\")",
				"getDeviceId()", "getCountry()", "isAccountCreated()", "getVersionCode()", "getDeviceModel()", "getLanguage()",
				"getSecurityName()", "getAppPackageName()", "getVersionName()", "getInstallerPName()", "isNetworkReachable()",
				"isBannerRemoved()" }, AndroidJNI.calls);
		}
		finally
		{
			// Rebuilding in device mode keeps this test's singleton from leaking into other tests.
			Fresh(false);
		}
	}

	[Fact]
	public void EditorCallsReturnEditorValuesWithoutJni()
	{
		Start("0");
		try
		{
			ZaltevikWrapper wrapper = Fresh(true);
			CallEveryVoid(wrapper);
			Assert.Equal("UnityPlayerUDID", wrapper.getDeviceUDID());
			Assert.Equal("UnityPlayerModel", wrapper.getDeviceModel());
			Assert.Equal("UnityPlayerLanguage", wrapper.getLanguage());
			Assert.Equal("UnityPlayerCountry", wrapper.getCountry());
			// In editor mode an account counts as created, while the network reads unreachable,
			// the banner reads not removed and the version code is 0.
			Assert.True(wrapper.isAccountCreated());
			Assert.Equal("Unity", wrapper.getSecurityName());
			Assert.Equal("Unity", wrapper.getPackageName());
			Assert.Equal("Unity", wrapper.getVersionName());
			Assert.Equal("Unity", wrapper.getInstallerPName());
			Assert.Equal(0, wrapper.getVersionCode());
			Assert.False(wrapper.isNetworkReachable());
			Assert.False(wrapper.isBannerRemoved());
			// No entry at all proves that editor mode bypasses JNI for every method called above.
			Assert.Empty(AndroidJNI.calls);
		}
		finally
		{
			Fresh(false);
		}
	}

	[Fact]
	public void SparkCallsReachJniAndBannerCallsNeedAdsOn()
	{
		Start("0");
		SparkWrapper spark = SparkWrapper.getInstance();
		spark.startInAppDialog("item");
		spark.launchSparkAndroid();
		spark.createBanner();
		spark.showBanner();
		spark.hideBanner();
		spark.trackEvent("cat", "act", "lab", 4);
		spark.activateAd(1);
		spark.vibrate();
		spark.stopVibration();
		// With ads off, the next three banner calls add nothing, so the expected list ends at
		// stopVibration.
		SparkWrapper.isAdEnabled = false;
		spark.createBanner();
		spark.showBanner();
		spark.hideBanner();
		Assert.Equal(new[] { "startInAppDialogSpark(\"item\")", "startSparkAndroid()", "createBannerSpark()", "showBannerSpark()",
			"hideBannerSpark()", "trackEventSpark(\"cat\", \"act\", \"lab\", 4)", "activateAd(1)", "vibrate()", "stopVibration()" }, AndroidJNI.calls);
	}
}
