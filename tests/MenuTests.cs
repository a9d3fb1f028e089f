using UnityEngine;
using Xunit;

public class MenuTests : Fixture
{
	private const float ArrowX = 0.925f;
	private const float NextY = 0.87f;
	private const float PreviousY = 0.3f;

	// centre of the touchable part of the list's slot k (7 rows in a panel at y 0.25..0.9)
	private static float Slot(int _k)
	{
		return (120 + _k * 45.01f + 27.7f) / 480f;
	}

	// the effect menu reached from the home screen, as the app gets there (with its callback object)
	private static void OpenMenu()
	{
		Start("0");
		Tap(0.5f, 0.4f);
		AndroidJNI.calls.Clear();
	}

	[Fact]
	public void MenuListsTheEffectsAndPagesThroughThem()
	{
		Start("1");
		Assert.Equal(new[] { "btn_remove_ads", "btn_spark", "btn_firework", "btn_sparkle_spray", "btn_harmonic_flow", "btn_dynamic_explosion", "btn_emerald_glow", "btn_next" }, Drawn());
		Assert.Equal(new[] { "createBannerSpark()", "showBannerSpark()" }, AndroidJNI.calls);
		Tap(ArrowX, NextY);
		Assert.Equal(new[] { "btn_remove_ads", "btn_firework", "btn_sparkle_spray", "btn_harmonic_flow", "btn_dynamic_explosion", "btn_emerald_glow", "btn_shiny_circles", "btn_previous" }, Drawn());
		Tap(ArrowX, PreviousY);
		Assert.Equal("btn_spark", Drawn()[1]);
		Device.Back();
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void EffectOneStartsTheNativeViewAndOthersLoadTheEffectScene()
	{
		Start("1");
		string track = "trackEventSpark(\"Spark\", \"" + SystemInfo.deviceUniqueIdentifier + "ELaunch\", \"ELaunch";
		Tap(0.5f, Slot(1));
		Assert.Equal(new[] { "createBannerSpark()", "showBannerSpark()", track + "1\", 0)", "startSparkAndroid()", "hideBannerSpark()" }, AndroidJNI.calls);
		Assert.Equal("Menu", EngineHost.loadedLevelName);
		Tap(0.5f, Slot(4));
		Assert.Equal(track + "4\", 0)", AndroidJNI.calls[5]);
		Assert.Equal(2, MenuScreen.currentEffect);
		Assert.Equal("Effect", EngineHost.loadedLevelName);
	}

	[Fact]
	public void PressDuringASceneLoadIsIgnored()
	{
		Start("1");
		ZaltevikUIManager.instance.isSceneLoading = true;
		Tap(0.5f, Slot(2));
		Assert.DoesNotContain(AndroidJNI.calls, call => call.StartsWith("trackEventSpark"));
		Assert.Equal("Menu", EngineHost.loadedLevelName);
	}

	[Fact]
	public void PageArrowsStopAtTheEnds()
	{
		Start("1");
		Tap(ArrowX, PreviousY);
		Tap(ArrowX, NextY);
		Assert.Equal("btn_shiny_circles", Drawn()[6]);
		Tap(ArrowX, NextY);
		Assert.Equal("btn_shiny_circles", Drawn()[6]);
		Assert.Empty(Printed("error"));
		Tap(0.5f, Slot(6));
		Assert.Equal(5, MenuScreen.currentEffect);
	}

	[Fact]
	public void RemoveAdsOpensTheDialogAndACancelKeepsAds()
	{
		OpenMenu();
		Tap(0.5f, Slot(0));
		Assert.Equal(new[] { "startInAppDialogSpark(\"iap_spark_remove_ads\")", "showBannerSpark()", "activateAd(1)", "createBannerSpark()", "showBannerSpark()" }, AndroidJNI.calls);
		Assert.True(SparkWrapper.isAdEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_AD_ENABLED", -1));
		Assert.Equal(new[] { "scene 0 Home", "scene 1 Menu", "scene 1 Menu" }, Printed("load"));
		Assert.Equal("btn_remove_ads", Drawn()[0]);
	}

	[Fact]
	public void PurchaseSuccessDropsTheAdsSlotAndShiftsTheEffects()
	{
		OpenMenu();
		Find<ZaltevikWrapperCallbackManager>().CallbackItemPurchaseSuccess("iap_spark_remove_ads");
		Device.Frame();
		Assert.Equal(new[] { "hideBannerSpark()", "activateAd(0)" }, AndroidJNI.calls);
		Assert.False(SparkWrapper.isAdEnabled);
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_AD_ENABLED"));
		Assert.Equal(new[] { "btn_spark", "btn_firework", "btn_sparkle_spray", "btn_harmonic_flow", "btn_dynamic_explosion", "btn_emerald_glow", "btn_shiny_circles" }, Drawn());
		// every effect is on the page: the hidden next arrow does not page past the last one
		Tap(ArrowX, NextY);
		Assert.Equal("btn_shiny_circles", Drawn()[6]);
		Tap(0.5f, Slot(0));
		Assert.Contains("startSparkAndroid()", AndroidJNI.calls);
		Tap(0.5f, Slot(1));
		Assert.Equal(0, MenuScreen.currentEffect);
		Assert.Equal("Effect", EngineHost.loadedLevelName);
	}
}
