using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ScriptTests : Fixture
{
	// what a screen point at depth 0.33 (1.1 x near clip) gives, for a camera at z -10 with a 60 degree view
	private static readonly float HalfWidth = (float)(0.33 * Math.Tan(Math.PI / 6)) * 800 / 480;

	private static void MakeCamera(Vector3 _position)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = _position;
	}

	private static ParticleEmitter MakeEmitter<T>() where T : Component
	{
		MakeCamera(new Vector3(0, 0, -10));
		GameObject go = new GameObject("Emitter");
		ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
		emitter.emit = false;
		go.AddComponent<T>();
		return emitter;
	}

	// x stays clear of the home screen's buttons
	private static void Touches(params Vector2[] _positions)
	{
		Touch[] touches = new Touch[_positions.Length];
		for(int i = 0; i < touches.Length; i++)
			touches[i] = new Touch(TouchPhase.Began, _positions[i]);
		EngineHost.SetTouches(touches);
		Device.Frame();
	}

	private static DefaultImageSequencePlayer MakeSequence(bool _loop, Texture[] _images)
	{
		GameObject go = new GameObject("Sequence");
		go.AddComponent<Renderer>();
		DefaultImageSequencePlayer player = go.AddComponent<DefaultImageSequencePlayer>();
		player.images = _images;
		player.animationDuration = 0.6f;
		player.loop = _loop;
		player.playAtStart = true;
		return player;
	}

	private static Texture[] Images()
	{
		return new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
	}

	[Fact]
	public void TouchEmitterFollowsTheTouchAndEmitsOnlyWhileTouched()
	{
		Start("0");
		ParticleEmitter emitter = MakeEmitter<TouchManager>();
		Touches(new Vector2(720, 240));
		Assert.True(emitter.emit);
		Assert.Equal(0.8f * HalfWidth, emitter.transform.position.x, 3);
		Assert.Equal(-9.67f, emitter.transform.position.z, 3);
		Touches();
		Assert.False(emitter.emit);
	}

	[Fact]
	public void TouchEmitterKeepsToTheBandAndTheFirstFinger()
	{
		Start("0");
		ParticleEmitter emitter = MakeEmitter<TouchManager>();
		Touches(new Vector2(720, 240), new Vector2(80, 240));
		Assert.Equal(0.8f * HalfWidth, emitter.transform.position.x, 3);
		foreach(float y in new[] { 60f, 420f })
		{
			Touches(new Vector2(80, y));
			Assert.False(emitter.emit);
			Assert.Equal(0.8f * HalfWidth, emitter.transform.position.x, 3);
		}
	}

	[Fact]
	public void FountainFollowsTouchOnAndroidAndMouseInTheWindowsEditor()
	{
		Start("0");
		ParticleEmitter emitter = MakeEmitter<FoutainTouchManager>();
		Touches(new Vector2(720, 60));
		Assert.True(emitter.emit);
		Assert.Equal(0.8f * HalfWidth, emitter.transform.position.x, 3);
		Touches();
		Assert.False(emitter.emit);
		Application.platform = RuntimePlatform.WindowsEditor;
		Touches(new Vector2(80, 60));
		Application.platform = RuntimePlatform.Android;
		Assert.True(emitter.emit);
		Assert.Equal(-0.8f * HalfWidth, emitter.transform.position.x, 3);
	}

	[Fact]
	public void LaserFlashesOffAfterATenthOfASecondThenOnAgain()
	{
		Start("0");
		GameObject laser = new GameObject("Laser");
		Renderer renderer = laser.AddComponent<Renderer>();
		renderer.enabled = false;
		laser.AddComponent<LazerScript>();
		List<bool> shown = new List<bool>();
		for(int i = 0; i < 8; i++)
		{
			Device.Frame();
			shown.Add(renderer.enabled);
		}
		int off = shown.IndexOf(false);
		Assert.InRange(off, 3, 4);
		Assert.DoesNotContain(false, shown.GetRange(0, off));
		Assert.True(shown[off + 1]);
	}

	[Fact]
	public void CameraBordersSitOnTheScreenEdges()
	{
		Start("0");
		MakeCamera(new Vector3(0, 5, 0));
		CamBorderScript borders = new GameObject("Borders").AddComponent<CamBorderScript>();
		borders.factor = 2;
		GameObject[] walls = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			walls[i] = new GameObject("Wall" + i);
			walls[i].AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			walls[i].transform.position = new Vector3(3, 3, 7);
		}
		borders.leftBorder = walls[0];
		borders.rightBorder = walls[1];
		borders.bottomBorder = walls[2];
		borders.topBorder = walls[3];
		Device.Frame();
		float halfHeight = (float)(10 * Math.Tan(Math.PI / 6));
		float halfWidth = halfHeight * 800 / 480;
		Assert.Equal(-halfWidth + 1, walls[0].transform.position.x, 3);
		Assert.Equal(halfWidth - 1, walls[1].transform.position.x, 3);
		Assert.Equal(5 - halfHeight - 0.5f, walls[2].transform.position.y, 3);
		Assert.Equal(5 + halfHeight + 0.5f, walls[3].transform.position.y, 3);
		Assert.Equal(3, walls[0].transform.position.y);
		Assert.Equal(3, walls[3].transform.position.x);
	}

	[Fact]
	public void ImageSequencePlaysOnePassAndStopsOnTheLastImage()
	{
		Start("0");
		Texture[] images = Images();
		DefaultImageSequencePlayer player = MakeSequence(false, images);
		Device.Frame();
		Device.Wait(0.1f);
		Assert.Same(images[0], player.renderer.material.mainTexture);
		Device.Wait(0.2f);
		Assert.Same(images[1], player.renderer.material.mainTexture);
		Device.Wait(0.2f);
		Assert.Same(images[2], player.renderer.material.mainTexture);
		Device.Wait(0.4f);
		Assert.Same(images[2], player.renderer.material.mainTexture);
	}

	[Fact]
	public void ImageSequenceLoopsStopsAtTheNextImageAndPlaysAgain()
	{
		Start("0");
		Texture[] images = Images();
		DefaultImageSequencePlayer player = MakeSequence(true, images);
		Device.Frame();
		Device.Wait(0.8f);
		Assert.Same(images[0], player.renderer.material.mainTexture);
		player.Stop();
		Device.Wait(0.3f);
		Assert.Same(images[0], player.renderer.material.mainTexture);
		player.Play();
		Device.Wait(0.3f);
		Assert.Same(images[1], player.renderer.material.mainTexture);
	}

	[Fact]
	public void FpsLabelShowsTheAverageFrameRate()
	{
		Start("0");
		new GameObject("FPS").AddComponent<FPSCounter>();
		EngineHost.Frame(1 / 20f);
		EngineHost.Frame(1 / 60f);
		Assert.Contains("FPS : 40.00", Drawn());
		// the frame that ends the half-second window starts the next one
		for(int i = 0; i < 20; i++)
		{
			Device.Frame();
			Assert.DoesNotContain("FPS : NaN", Drawn());
		}
	}
}
