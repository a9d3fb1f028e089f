/*
 * Plays the World1LevelN scenes through Device and the game manager's finish calls, then checks
 * what they leave: stars and unlocked levels in PlayerPrefs, stats events under numbered
 * ZALTEVIK_STATS keys, the GUI drawn, the sound objects made and the calls logged in
 * AndroidJNI.calls. A star is taken by sending OnTriggerEnter with the Player's collider, and each
 * helper runs one more frame so results apply before the asserts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : Fixture
{
	// Start puts the current world and level back to 0: they are set as the level menu would
	// have set them, then the level runs once its start has waited its 0.2 s
	private static void StartLevel(int _world, int _level)
	{
		Start("World" + _world + "Level" + _level);
		ZaltevikGameManager.CURRENT_WORLD = _world;
		ZaltevikGameManager.CURRENT_LEVEL = _level;
		Device.Wait(0.3f);
	}

	// the example's star command on the given star
	private static void TakeStar(int _star)
	{
		// The Player's collider is the one a star accepts; a collider from another object leaves
		// the star untouched.
		GameObject.Find("Star" + _star).SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
		Device.Frame();
	}

	private static void Win()
	{
		ZaltevikGameManager.instance.finishGameAndWin();
		Device.Frame();
	}

	private static void Lose()
	{
		ZaltevikGameManager.instance.finishGameAndLose();
		Device.Frame();
	}

	// the win popup's stars, each hidden, fading or shown
	private static List<string> PopupStars()
	{
		List<string> stars = new List<string>();
		foreach(GUIDrawn drawn in EngineHost.drawn)
		{
			if(drawn.content.StartsWith("default_img_level_star"))
				stars.Add(drawn.content + (drawn.alpha == 0 ? " hidden" : drawn.alpha < 1 ? " fading" : " shown"));
		}
		return stars;
	}

	private static string SavedLevelEvent(int _index)
	{
		// Action and label of one saved event, joined by a space; a missing key reads as an empty
		// string.
		return PlayerPrefs.GetString("ZALTEVIK_STATS_" + _index + "_ACTION") + " " + PlayerPrefs.GetString("ZALTEVIK_STATS_" + _index + "_LABEL");
	}

	[Fact]
	public void WinningSavesTheStarsAndTheLevelStatsAndNextStartsTheNextLevel()
	{
		StartLevel(1, 1);
		Assert.Equal(ZaltevikGameManager.GAME_MODE.RUNNING, ZaltevikGameManager.gameMode);
		Assert.NotNull(GameObject.Find("ambiance_loop"));
		TakeStar(1);
		Win();
		Assert.Equal(ZaltevikGameManager.GAME_STATE.WON, ZaltevikGameManager.gameState);
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(1, PlayerPrefs.GetInt("GAME_NB_STAR"));
		// Winning level 1 raises the world's maximum level to 1, and each star total grows by the
		// one star taken.
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		// offline: the level's event is saved for later
		Assert.Equal("World1Level1 Win - 1 stars", SavedLevelEvent(0));
		// The popup is drawn only after the 2 s wait; level 1 asks for no rating, unlike level 6
		// below.
		Device.Wait(2);
		Assert.Contains("default_popup_img_sprite_mission_congratulation", Drawn());
		Assert.DoesNotContain("postShowRatePopup()", AndroidJNI.calls);
		// The popup's Next button loads the following level and resets the state and the star
		// count.
		Tap(0.738f, 0.54f);
		Assert.Equal("World1Level2", EngineHost.loadedLevelName);
		Assert.Equal(2, ZaltevikGameManager.CURRENT_LEVEL);
		Assert.Equal(ZaltevikGameManager.GAME_STATE.NONE, ZaltevikGameManager.gameState);
		Assert.Equal(0, ZaltevikGameManager.NB_STAR_TAKEN);
	}

	[Fact]
	public void OnlyTheFirstFinishWhileRunningCountsAndALossSavesNoProgress()
	{
		Start("World1Level1");
		ZaltevikGameManager.CURRENT_WORLD = 1;
		ZaltevikGameManager.CURRENT_LEVEL = 1;
		// This finish comes before the 0.2 s start delay has passed, while the game is not
		// running, so the state stays NONE.
		Win();
		Assert.Equal(ZaltevikGameManager.GAME_STATE.NONE, ZaltevikGameManager.gameState);
		Device.Wait(0.3f);
		ZaltevikGameManager.instance.finishGameAndLose();
		// A win after the loss changes nothing: one event is saved, the state stays LOST and no
		// level is unlocked.
		Win();
		Device.Wait(1);
		Assert.Equal(ZaltevikGameManager.GAME_STATE.LOST, ZaltevikGameManager.gameState);
		Assert.Equal(1, PlayerPrefs.GetInt("ZALTEVIK_STATS_NB_SAVED"));
		Assert.Equal("World1Level1 Loss - 0 stars", SavedLevelEvent(0));
		Assert.Equal(0, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		Assert.Contains("default_popup_img_sprite_mission_failed", Drawn());
		Assert.DoesNotContain("default_popup_img_sprite_mission_congratulation", Drawn());
	}

	[Fact]
	public void AWorseWinKeepsTheBestStars()
	{
		StartLevel(1, 1);
		// Seeded best of 2 stars; a new win with 1 star leaves all three counts at 2, neither
		// added to nor lowered.
		PlayerPrefs.SetInt("WORLD1LEVEL1_NB_STAR", 2);
		PlayerPrefs.SetInt("WORLD1_NB_STAR", 2);
		PlayerPrefs.SetInt("GAME_NB_STAR", 2);
		TakeStar(1);
		Win();
		Assert.Equal(2, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(2, PlayerPrefs.GetInt("WORLD1_NB_STAR"));
		Assert.Equal(2, PlayerPrefs.GetInt("GAME_NB_STAR"));
	}

	[Fact]
	public void SkipFromThePauseMenuSavesNoStarsAndOpensTheNextLevel()
	{
		StartLevel(1, 1);
		TakeStar(1);
		// (0.949, 0.085) is the pause button and (0.275, 0.54) the pause menu's Skip, which
		// unlocks the next level, saves no stars, unpauses and restores timeScale 1.
		Tap(0.949f, 0.085f);
		Tap(0.275f, 0.54f);
		Assert.Equal("World1Level2", EngineHost.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("WORLD1LEVEL1_NB_STAR"));
		Assert.Equal(0, PlayerPrefs.GetInt("GAME_NB_STAR"));
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1MAX_LEVEL"));
		Assert.StartsWith("World1Level1 Skip", SavedLevelEvent(0));
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WinningAWorldsLastLevelOpensTheNextWorldAndNextGoesToTheWorldScreen()
	{
		// Level 20 ends the world, so winning gives WON_WORLD and sets MAX_WORLD to 1; Next then
		// leads to the world screen with exactly two level buttons drawn.
		StartLevel(1, 20);
		Win();
		Assert.Equal(ZaltevikGameManager.GAME_STATE.WON_WORLD, ZaltevikGameManager.gameState);
		Assert.Equal(1, PlayerPrefs.GetInt("MAX_WORLD"));
		Device.Wait(2);
		Tap(0.738f, 0.54f);
		Assert.Equal("MainMenu", EngineHost.loadedLevelName);
		Assert.IsType<GameMenuWorld>(ZaltevikGUIMenu.instance.getCurrentScreen());
		Assert.Equal(2, Count(Drawn(), "default_btn_level"));
	}

	[Fact]
	public void BackPausesThenOpensTheExitPopupAsItDoesOnceTheLevelIsFinished()
	{
		StartLevel(1, 1);
		// The first back pauses and sets timeScale to 0; a second back while paused asks for the
		// exit popup once and stays paused.
		Device.Back();
		Assert.True(ZaltevikPauseManager.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("default_btn_pause_resume", Drawn());
		Device.Back();
		Assert.True(ZaltevikPauseManager.isPaused);
		Assert.Equal(new[] { "startExitPopUp()" }, AndroidJNI.calls.FindAll(delegate(string call) { return call == "startExitPopUp()"; }));
		// (0.275, 0.3) is Resume; once the level is won, back asks for the exit popup without
		// pausing, making two exit calls in all.
		Tap(0.275f, 0.3f);
		Assert.False(ZaltevikPauseManager.isPaused);
		Win();
		Device.Back();
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Equal(2, Count(AndroidJNI.calls, "startExitPopUp()"));
	}

	[Fact]
	public void HomeFromThePauseMenuOpensTheMenuAtTheLevelScreen()
	{
		StartLevel(1, 1);
		Tap(0.949f, 0.085f);
		Tap(0.725f, 0.54f);
		// MainMenu is loaded here, but its current screen is checked only after one more frame.
		Assert.Equal("MainMenu", EngineHost.loadedLevelName);
		Device.Frame();
		Assert.IsType<GameMenuLevel>(ZaltevikGUIMenu.instance.getCurrentScreen());
		Assert.Contains("World 1", Drawn());
		Assert.False(ZaltevikPauseManager.isPaused);
	}

	[Fact]
	public void PauseButtonOpensThePauseMenuWhoseTogglesAndResumeWork()
	{
		StartLevel(1, 1);
		// While running, the first five draws are the three top stars, all disabled, then the
		// replay and pause pictos.
		Assert.Equal(new[] { "default_img_level_star_disabled", "default_img_level_star_disabled", "default_img_level_star_disabled", "default_popup_picto_replay", "default_popup_picto_pause" }, Drawn().GetRange(0, 5));
		Tap(0.949f, 0.085f);
		Assert.True(ZaltevikPauseManager.isPaused);
		List<string> drawn = Drawn();
		foreach(string button in new[] { "default_btn_pause_resume", "default_btn_pause_replay", "default_btn_pause_skip_level", "default_btn_pause_menu", "default_btn_sound", "default_btn_music" })
			Assert.Contains(button, drawn);
		Assert.DoesNotContain("default_popup_picto_pause", drawn);
		// (0.41, 0.824) toggles sound and (0.59, 0.824) music; GetInt's default of 1 means the 0
		// must really be saved, and music off removes the ambiance loop object.
		Tap(0.41f, 0.824f);
		Assert.Equal(0, PlayerPrefs.GetInt("ZALTEVIK_SOUND_ENABLED", 1));
		Assert.Contains("default_btn_sound_disabled", Drawn());
		Tap(0.59f, 0.824f);
		Assert.Contains("default_btn_music_disabled", Drawn());
		Assert.Null(GameObject.Find("ambiance_loop"));
		Tap(0.275f, 0.3f);
		Assert.False(ZaltevikPauseManager.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("default_popup_picto_pause", Drawn());
		Assert.DoesNotContain("default_btn_pause_resume", Drawn());
	}

	[Fact]
	public void WinPopupSlidesInFadesInItsStarsWithTheirSoundsAsksForARatingOnLevelSixAndSharesTheWin()
	{
		StartLevel(1, 6);
		TakeStar(1);
		TakeStar(2);
		Device.Wait(0.7f);
		Win();
		// One frame after the win at level 6 the rating request is logged, the ambiance stops and
		// the win popup replaces the pause picto.
		Device.Frame();
		Assert.Contains("postShowRatePopup()", AndroidJNI.calls);
		Assert.Null(GameObject.Find("ambiance_loop"));
		Assert.NotNull(GameObject.Find("popup_win"));
		Assert.DoesNotContain("default_popup_picto_pause", Drawn());
		// Two stars were taken, so the popup holds two filled stars and one disabled, all at alpha
		// 0 at first.
		Assert.Equal(new[] { "default_img_level_star hidden", "default_img_level_star hidden", "default_img_level_star_disabled hidden" }, PopupStars());
		HashSet<string> heard = new HashSet<string>();
		// Over 120 frames the sound object of each taken star appears at some frame, never star_3,
		// and by the end every popup star is fully shown.
		for(int frame = 0; frame < 120; frame++)
		{
			Device.Frame();
			foreach(string sound in new[] { "star_1", "star_2", "star_3" })
			{
				if(GameObject.Find(sound) != null)
					heard.Add(sound);
			}
		}
		Assert.Equal(new[] { "star_1", "star_2" }, heard);
		Assert.Equal(new[] { "default_img_level_star shown", "default_img_level_star shown", "default_img_level_star_disabled shown" }, PopupStars());
		// (0.2776, 0.759) is the win popup's Twitter share, whose message names the world and
		// level.
		Tap(0.2776f, 0.759f);
		Assert.Contains("shareOnTwitter(\"Yes! I've won at World 1 Level 6 https://play.google.com/store/apps/details?id=\")", AndroidJNI.calls);
	}

	[Fact]
	public void LosePopupSharesTheLossAndReplayRestartsTheLevelWithoutARatingPrompt()
	{
		StartLevel(1, 6);
		Lose();
		Device.Frame();
		Assert.NotNull(GameObject.Find("popup_fail"));
		Device.Wait(2);
		// (0.2776, 0.64) is the fail popup's Facebook share, (0.436, 0.772) opens the banner popup
		// and (0.661, 0.82) is Replay, which reloads the same level.
		Tap(0.2776f, 0.64f);
		Assert.Contains("shareOnFacebook(\"YOUR_FACEBOOK_IMAGE_URL\", \"https://play.google.com/store/apps/details?id=\", \"YOUR_FACEBOOK_DESCRIPTION\", \"Damn! I've lost at World 1 Level 6\")", AndroidJNI.calls);
		Tap(0.436f, 0.772f);
		Assert.Contains(AndroidJNI.calls, delegate(string call) { return call.StartsWith("postShowPopupDisableBanner("); });
		Tap(0.661f, 0.82f);
		Assert.Equal("World1Level6", EngineHost.loadedLevelName);
		// Index 0 holds the loss saved by Lose, so the replay event lands at index 1.
		Assert.Equal("World1Level6 Replay - 0 stars", SavedLevelEvent(1));
		Assert.DoesNotContain("postShowRatePopup()", AndroidJNI.calls);
	}

	[Fact]
	public void TakingAStarPlaysItsSoundFillsTheTopStarCountsItAndRemovesIt()
	{
		StartLevel(1, 1);
		// 3.3 s in: the flare has begun to pulse (it waits 0.5 to 3 s) and cannot be back at its lowest
		Device.Wait(3);
		Assert.True(GameObject.Find("Star1").transform.GetChild(0).GetComponent<LensFlare>().brightness > 0.7f);
		TakeStar(1);
		Assert.NotNull(GameObject.Find("star_1"));
		Assert.Equal(1, ZaltevikGameManager.NB_STAR_TAKEN);
		// The collider goes at once, so a later contact cannot count the star again; the object
		// fades for about 0.7 s and is gone within another second.
		Assert.Null(GameObject.Find("Star1").GetComponent<Collider>());
		Device.Wait(0.7f);
		Assert.Equal(new[] { "default_img_level_star", "default_img_level_star_disabled", "default_img_level_star_disabled" }, Drawn().GetRange(0, 3));
		Assert.True(GameObject.Find("Star1").renderer.material.color.a < 0.1f);
		Device.Wait(1);
		Assert.Null(GameObject.Find("Star1"));
	}

	[Fact]
	public void AStarCountsOnceAndOnlyForTheColliderItsGameAccepts()
	{
		StartLevel(1, 1);
		GameObject rock = new GameObject("Rock");
		// A collider on another object is ignored: nothing is counted and the star keeps its
		// collider.
		GameObject.Find("Star1").SendMessage("OnTriggerEnter", rock.AddComponent<BoxCollider>());
		Device.Frame();
		Assert.Equal(0, ZaltevikGameManager.NB_STAR_TAKEN);
		Assert.NotNull(GameObject.Find("Star1").GetComponent<Collider>());
		TakeStar(2);
		// The second contact with star 2 is ignored, so stars 2, 2 and 1 give a count of 2.
		TakeStar(2);
		TakeStar(1);
		Assert.Equal(2, ZaltevikGameManager.NB_STAR_TAKEN);
		Assert.NotNull(GameObject.Find("star_2"));
		Device.Wait(0.7f);
		Assert.Equal(new[] { "default_img_level_star", "default_img_level_star", "default_img_level_star_disabled" }, Drawn().GetRange(0, 3));
	}
}
