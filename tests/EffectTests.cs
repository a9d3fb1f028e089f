/*
 * Drives the Effect scene through Device taps and touches and checks what it records: the effect
 * spawned under a touch inside the allowed vertical band, the vibration calls logged in
 * AndroidJNI.calls, the toggle textures and their saved PlayerPrefs values, and the sound object's
 * lifetime and cooldown. OpenEffect reaches an effect through the menu list, while Start("2")
 * opens the scene directly.
 */
using UnityEngine;
using Xunit;

public class EffectTests : Fixture
{
	private const float SoundX = 0.75f;
	private const float VibrationX = 0.92f;
	private const float ButtonY = 0.95f;

	// the effect scene launched from the menu's list slot k (ads on: slot k is effect k, currentEffect k - 2)
	private static void OpenEffect(int _slot)
	{
		Start("1");
		// Rows begin 120 px into the 480 px height, one per 45.01 px, tapped 27.7 px into the row;
		// slot 3 gives (120 + 135.03 + 27.7) / 480, about 0.589.
		Tap(0.5f, (120 + _slot * 45.01f + 27.7f) / 480f);
		Assert.Equal("Effect", EngineHost.loadedLevelName);
	}

	private static GameObject Sound()
	{
		return Find<SoundManager>().currentObjectSound;
	}

	[Fact]
	public void TouchSpawnsTheEffectAndVibratesWhenTurnedOn()
	{
		OpenEffect(3);
		Tap(VibrationX, ButtonY);
		// Cleared after the toggle so only the calls caused by the touch are compared.
		AndroidJNI.calls.Clear();
		Device.Touch(0.75f, 0.5f);
		GameObject spawned = GameObject.Find("sparkle_spray(Clone)");
		Assert.Equal(9.5f, spawned.transform.position.z, 3);
		Assert.True(spawned.transform.position.x > 1);
		Assert.Equal(new[] { "vibrate()" }, AndroidJNI.calls);
		Device.Release();
		Assert.Equal("stopVibration()", AndroidJNI.calls[AndroidJNI.calls.Count - 1]);
		Device.Back();
		Device.Frame();
		Assert.Equal("Menu", EngineHost.loadedLevelName);
	}

	[Fact]
	public void TouchOutsideTheBandSpawnsNothing()
	{
		Start("2");
		Tap(VibrationX, ButtonY);
		foreach(float y in new[] { 0.12f, 0.92f })
		{
			Device.Touch(0.5f, y);
			// A y of 0.12 or 0.92 lies outside the band where a touch counts, so the touch is not
			// registered at all.
			Assert.False(ParticlesManager.isScreenTouched);
			Device.Release();
		}
		Assert.Null(GameObject.Find("firework(Clone)"));
		Assert.DoesNotContain("vibrate()", AndroidJNI.calls);
	}

	[Fact]
	public void TogglesSwapTexturesAreSavedAndVibrationStartsOff()
	{
		Start("2");
		Assert.Equal(new[] { "btn_vibration_disabled", "btn_sound" }, Drawn());
		Tap(0.5f, 0.5f);
		Assert.NotNull(GameObject.Find("firework(Clone)"));
		Assert.DoesNotContain("vibrate()", AndroidJNI.calls);
		Tap(VibrationX, ButtonY);
		Tap(SoundX, ButtonY);
		Assert.Equal(new[] { "btn_vibration", "btn_sound_disabled" }, Drawn());
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_VIBRATE_ENABLE"));
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_SOUND_ENABLE"));
		Application.LoadLevel(2);
		Device.Frame();
		Assert.Equal(new[] { "btn_vibration", "btn_sound_disabled" }, Drawn());
	}

	[Fact]
	public void TouchPlaysTheEffectSoundUntilTheClipEnds()
	{
		OpenEffect(5);
		Device.Touch(0.5f, 0.5f);
		GameObject sound = Sound();
		Assert.Equal("sound_dynamic_explosion", sound.GetComponent<AudioSource>().clip.name);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
		Device.Release();
		Device.Wait(0.4f);
		Assert.True(sound != null);
		Device.Wait(0.1f);
		Assert.True(sound == null);
	}

	[Fact]
	public void SoundWaitsForItsCooldownAndStaysQuietWhenOff()
	{
		OpenEffect(4);
		Tap(0.5f, 0.5f);
		GameObject first = Sound();
		// Taps land at 0, 1.6 and 2.0 s, since each Tap adds 0.1 s: the second reuses the first
		// sound and the third makes a new one, so the cooldown ends after 1.6 s and by 2.0 s.
		Device.Wait(1.5f);
		Tap(0.5f, 0.5f);
		Assert.Same(first, Sound());
		Device.Wait(0.3f);
		Tap(0.5f, 0.5f);
		GameObject second = Sound();
		Assert.NotSame(first, second);
		// With sound off, even a tap well past the cooldown creates no new sound object.
		Tap(SoundX, ButtonY);
		Device.Wait(2f);
		Tap(0.5f, 0.5f);
		Assert.Same(second, Sound());
	}
}
