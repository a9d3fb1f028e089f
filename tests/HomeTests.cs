/*
 * Checks the Home scene: its two drawn buttons, the URL printed by the games button, quitting on
 * back, and how the saved ad preference sets SparkWrapper.isAdEnabled when the scene loads.
 */
using UnityEngine;
using Xunit;

public class HomeTests : Fixture
{
	[Fact]
	public void OpenSparkLoadsTheEffectMenu()
	{
		Start("0");
		Assert.Equal(new[] { "btn_nelphy_games", "btn_open_spark" }, Drawn());
		// Device.Tap without the fixture's wait, so the loading flag is seen before the next frame
		// loads the Menu.
		Device.Tap(0.5f, 0.4f);
		Assert.True(ZaltevikUIManager.instance.isSceneLoading);
		Device.Frame();
		Assert.Equal("Menu", EngineHost.loadedLevelName);
	}

	[Fact]
	public void NelphyGamesOpensTheMarketAndBackQuits()
	{
		Start("0");
		Tap(0.5f, 0.3f);
		Assert.Equal(new[] { "https://market.android.com/search?q=nelphy&so=1&c=apps" }, Printed("url"));
		Assert.Equal("Home", EngineHost.loadedLevelName);
		Assert.False(EngineHost.quitRequested);
		Device.Back();
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void SavedAdPrefDecidesWhetherAdsAreOn()
	{
		Start("0");
		PlayerPrefs.SetInt("PREF_AD_ENABLED", 1);
		// A saved 1 turns ads off and a saved 0 turns them on, read again on each load.
		Application.LoadLevel(0);
		Device.Frame();
		Assert.False(SparkWrapper.isAdEnabled);
		PlayerPrefs.SetInt("PREF_AD_ENABLED", 0);
		Application.LoadLevel(0);
		Device.Frame();
		Assert.True(SparkWrapper.isAdEnabled);
	}
}
