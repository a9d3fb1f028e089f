using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuFrameworkTests : Fixture
{
	private const string Share = "\"I'm playing HeavenHell! Come and play with me!\"";
	private const string Link = "\"https://play.google.com/store/apps/details?id=\"";

	private static ZaltevikGUIMenuScreen Current()
	{
		return ZaltevikGUIMenu.instance.getCurrentScreen();
	}

	// the menu's back button (worlds and levels) and the slide that follows
	private static void TapBack()
	{
		Tap(0.2f, 0.9f);
		Device.Wait(1);
	}

	// MainMenu slid to the worlds, then back to the center
	private static void StartAtCenter()
	{
		Start("MainMenu");
		Device.Wait(1);
		TapBack();
	}

	private static void Reload()
	{
		Application.LoadLevel("MainMenu");
		Device.Frame();
	}

	[Fact]
	public void MenuSlidesFromTheCenterToTheWorldsAndBackButtonsReturn()
	{
		Start("MainMenu");
		Assert.IsType<ZaltevikMenuCenter>(Current());
		Device.Wait(0.25f);
		// half way: both screens are in view
		Assert.Contains("default_img_share", Drawn());
		Assert.Contains("Total: 0", Drawn());
		Device.Wait(0.75f);
		Assert.IsType<GameMenuWorld>(Current());
		Assert.DoesNotContain("default_img_share", Drawn());
		Tap(0.15f, 0.47f);
		Device.Wait(1);
		Assert.IsType<GameMenuLevel>(Current());
		TapBack();
		Assert.IsType<GameMenuWorld>(Current());
		TapBack();
		Assert.IsType<ZaltevikMenuCenter>(Current());
		Assert.Contains("default_img_share", Drawn());
	}

	[Fact]
	public void JumpFlagsOpenTheMenuStraightAtTheirScreenOnce()
	{
		Start("MainMenu");
		ZaltevikMenuWorld.jumpToWorld = true;
		Reload();
		Assert.IsType<GameMenuWorld>(Current());
		Assert.False(ZaltevikGUIMenu.inAction);
		Assert.False(ZaltevikMenuWorld.jumpToWorld);

		ZaltevikGameManager.CURRENT_WORLD = 2;
		ZaltevikMenuLevel.jumpToLevel = true;
		Reload();
		Device.Frame();
		Assert.IsType<GameMenuLevel>(Current());
		Assert.Contains("World 2", Drawn());
		Assert.False(ZaltevikMenuLevel.jumpToLevel);
		TapBack();
		Assert.IsType<GameMenuWorld>(Current());
		TapBack();
		Assert.IsType<ZaltevikMenuCenter>(Current());

		Reload();
		Assert.True(ZaltevikGUIMenu.inAction);
	}

	[Fact]
	public void OnlyTheCurrentScreenTakesTouches()
	{
		Start("MainMenu");
		// the center's sound button, while the center slides away, then under the worlds
		Tap(0.825f, 0.125f);
		Device.Wait(1);
		Tap(0.825f, 0.125f);
		Assert.Equal(1, PlayerPrefs.GetInt("ZALTEVIK_SOUND_ENABLED", 1));
		TapBack();
		Tap(0.825f, 0.125f);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALTEVIK_SOUND_ENABLED", 1));
	}

	[Fact]
	public void CenterSharesOpensMoreGamesAndTheNoMoreAdsPopup()
	{
		StartAtCenter();
		Tap(0.075f, 0.833f);
		Tap(0.1975f, 0.833f);
		Tap(0.05f, 0.1f);
		Tap(0.5f, 0.05f);
		Assert.Contains("shareOnFacebook(\"YOUR_FACEBOOK_IMAGE_URL\", " + Link + ", \"YOUR_FACEBOOK_DESCRIPTION\", " + Share + ")", AndroidJNI.calls);
		Assert.Contains("shareOnTwitter(\"I'm playing HeavenHell! Come and play with me! https://play.google.com/store/apps/details?id=\")", AndroidJNI.calls);
		Assert.Contains("displayZaltevikReferenceList()", AndroidJNI.calls);
		Assert.Contains("postShowPopupDisableBanner(\"YOUR_FACEBOOK_IMAGE_URL\", " + Link + ", \"YOUR_FACEBOOK_DESCRIPTION\", " + Share + ", " + Share + ")", AndroidJNI.calls);
	}

	[Fact]
	public void CenterSoundAndMusicTogglesSwapTexturesAndStopOrRestartTheIntroMusic()
	{
		StartAtCenter();
		Assert.NotNull(GameObject.Find("intro_loop"));
		Tap(0.825f, 0.125f);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALTEVIK_SOUND_ENABLED", 1));
		Assert.Contains("default_btn_sound_disabled", Drawn());
		Tap(0.925f, 0.125f);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALTEVIK_MUSIC_ENABLED", 1));
		Assert.Contains("default_btn_music_disabled", Drawn());
		Assert.Null(GameObject.Find("intro_loop"));
		Tap(0.925f, 0.125f);
		Assert.Contains("default_btn_music", Drawn());
		Assert.NotNull(GameObject.Find("intro_loop"));
	}

	[Fact]
	public void ApplicationDataIsSentOncePerProcessSavedStatsWhenOnlineAndNoMoreAdsHidesOnceRemoved()
	{
		Start("MainMenu");
		Assert.Contains("default_btn_no_more_ads", Drawn());
		// offline: the eight application events are saved
		Assert.Equal(8, PlayerPrefs.GetInt("ZALTEVIK_STATS_NB_SAVED"));
		AndroidJNI.answers["isNetworkReachable"] = true;
		AndroidJNI.answers["isBannerRemoved"] = true;
		Reload();
		Assert.Equal(1, Count(AndroidJNI.calls, "getDeviceId()"));
		Assert.Contains("trackEvent(\"Application\", \"Device UDID\", \"\", 0)", AndroidJNI.calls);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALTEVIK_STATS_NB_SAVED"));
		Assert.DoesNotContain("default_btn_no_more_ads", Drawn());
		Device.Wait(1);
		TapBack();
		Tap(0.5f, 0.05f);
		Assert.DoesNotContain(AndroidJNI.calls, delegate(string call) { return call.StartsWith("postShowPopupDisableBanner"); });
	}

	[Fact]
	public void WorldsShowTheirLockStateAndStarsAndAPressOpensTheWorldsLevels()
	{
		Start("MainMenu");
		PlayerPrefs.SetInt("MAX_WORLD", 1);
		PlayerPrefs.SetInt("WORLD1_NB_STAR", 5);
		PlayerPrefs.SetInt("WORLD2_NB_STAR", 2);
		PlayerPrefs.SetInt("GAME_NB_STAR", 7);
		Device.Wait(1);
		List<string> drawn = Drawn();
		Assert.Equal(2, Count(drawn, "default_btn_level"));
		Assert.Equal(2, Count(drawn, "default_btn_level_locked"));
		// stars of the open worlds, stars needed by the locked ones, the total
		Assert.Equal(new[] { "5/60", "2/60", "90", "135", "Total: 7" }, drawn.FindAll(delegate(string item) { return item.Contains("/") || item == "90" || item == "135" || item.StartsWith("Total"); }));
		Tap(0.315f, 0.47f);
		Device.Wait(1);
		Assert.Equal(2, ZaltevikGameManager.CURRENT_WORLD);
		Assert.IsType<GameMenuLevel>(Current());
		Assert.Contains("World 2", Drawn());
	}

	[Fact]
	public void LockedWorldTakesNoPressAndAPressRefreshesTheProfileOnlyAfterTheAccountScreen()
	{
		Start("MainMenu");
		Device.Wait(1);
		Tap(0.315f, 0.47f);
		Device.Wait(1);
		Assert.IsType<GameMenuWorld>(Current());
		int profiles = Count(AndroidJNI.calls, "isAccountCreated()");
		Tap(0.15f, 0.47f);
		Assert.Equal(profiles, Count(AndroidJNI.calls, "isAccountCreated()"));
		Device.Wait(1);
		TapBack();
		ZaltevikMenuCenter.zaltevikAccountLaunched = true;
		Tap(0.15f, 0.47f);
		Assert.Equal(profiles + 1, Count(AndroidJNI.calls, "isAccountCreated()"));
		Assert.False(ZaltevikMenuCenter.zaltevikAccountLaunched);
		Assert.Equal(1, ZaltevikGameManager.CURRENT_WORLD);
	}

	[Fact]
	public void LevelsShowTheirLockStateStarsAndSyncStatusAndAPressPlaysItsSoundAndLoadsTheLevel()
	{
		Start("MainMenu");
		PlayerPrefs.SetInt("WORLD1MAX_LEVEL", 2);
		PlayerPrefs.SetInt("WORLD1LEVEL1_NB_STAR", 3);
		PlayerPrefs.SetInt("WORLD1LEVEL2_NB_STAR", 1);
		PlayerPrefs.SetInt("WORLD1_NB_STAR", 4);
		Device.Wait(1);
		Tap(0.15f, 0.47f);
		Device.Wait(1);
		List<string> drawn = Drawn();
		Assert.Equal(3, Count(drawn, "default_btn_level"));
		// four stars won on the tiles, plus the world's star sprite
		Assert.Equal(5, Count(drawn, "default_img_level_star"));
		Assert.Equal(5, Count(drawn, "default_img_level_star_disabled"));
		Assert.Contains("4/60", drawn);
		Assert.Contains("No account", drawn);
		Assert.Contains("default_icon_status_error", drawn);
		Device.Tap(0.425f, 0.094f);
		Assert.NotNull(GameObject.Find("bt_up"));
		Device.Frame();
		Assert.Equal("World1Level3", EngineHost.loadedLevelName);
		Assert.Equal(3, ZaltevikGameManager.CURRENT_LEVEL);
	}

	[Fact]
	public void LockedLevelTakesNoPressStoredNinetyNineShowsNoStarAndTheStatusFollowsTheAccount()
	{
		Start("MainMenu");
		AndroidJNI.answers["isAccountCreated"] = true;
		PlayerPrefs.SetInt("WORLD1LEVEL1_NB_STAR", 99);
		Device.Wait(1);
		Tap(0.15f, 0.47f);
		Device.Wait(1);
		Assert.Equal(1, Count(Drawn(), "default_img_level_star"));
		Assert.Contains("Error", Drawn());
		Tap(0.269f, 0.094f);
		Assert.Equal("MainMenu", EngineHost.loadedLevelName);
		AndroidJNI.answers["isNetworkReachable"] = true;
		ZaltevikAccountDataManager.instance.StartGetProfile();
		Device.Frame();
		Assert.Contains("Synchronized", Drawn());
		Assert.Contains("default_icon_status_normal", Drawn());
	}
}
