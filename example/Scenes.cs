// The host's part (not the project's): the scene list, built in code as the engine's scene files
// would build it. Objects that the code keeps across scenes are made once.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Effects = { "firework", "sparkle_spray", "harmonic_flow", "dynamic_explosion", "emerald_glow", "shiny_circles" };
	/// <summary>
	/// EffectCooldowns[i] belongs to Effects[i] and becomes SoundManager.timeSound next to sounds
	/// loaded in the same order, so both arrays must keep the same length and order.
	/// </summary>
	public static readonly float[] EffectCooldowns = { 1.5f, 1f, 2f, 1.5f, 1f, 2f };

	public static void AddAll()
	{
		EngineHost.AddScene("Home", BuildHome);
		EngineHost.AddScene("Menu", BuildMenu);
		EngineHost.AddScene("Effect", BuildEffect);
		EngineHost.AddScene("MainMenu", BuildMainMenu);
		// Registers NB_WORLD × NB_LEVEL_PER_WORLD scenes, all built by BuildLevel, named the way
		// GameMenuLevel builds them.
		for(int world = 1; world <= ZaltevikGameManager.NB_WORLD; world++)
		{
			for(int level = 1; level <= ZaltevikGameManager.NB_LEVEL_PER_WORLD; level++)
				EngineHost.AddScene("World" + world + "Level" + level, BuildLevel);
		}
	}

	private static void BuildHome()
	{
		// Created only when no object of this name exists yet, so a later load of Home does not
		// add a second one.
		if(GameObject.Find("ZaltevikWrapperCallbackManager") == null)
			new GameObject("ZaltevikWrapperCallbackManager").AddComponent<ZaltevikWrapperCallbackManager>();
		new GameObject("Home").AddComponent<HomeScreen>();
	}

	private static void BuildMenu()
	{
		new GameObject("Background").AddComponent<MenuScreen>();
	}

	private static void BuildEffect()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// The camera sits at z -10 and the backdrop at z 10 is 100 units wide, so a ray through
		// any screen point meets its collider.
		camera.transform.position = new Vector3(0, 0, -10);

		// the geometry that the touch ray hits
		GameObject backdrop = new GameObject("Backdrop");
		backdrop.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		backdrop.transform.position = new Vector3(0, 0, 10);

		GameObject[] prefabs = new GameObject[Effects.Length];
		AudioClip[] sounds = new AudioClip[Effects.Length];
		for(int i = 0; i < Effects.Length; i++)
		{
			prefabs[i] = new GameObject(Effects[i]);
			// For i 0 this loads "Effect/sound_firework"; a missing or non-audio resource leaves a
			// null entry.
			sounds[i] = Resources.Load("Effect/sound_" + Effects[i]) as AudioClip;
		}

		GameObject particles = new GameObject("Particles");
		particles.AddComponent<ParticlesManager>().mParticlesGO = prefabs;
		SoundManager soundManager = particles.AddComponent<SoundManager>();
		soundManager.sounds = sounds;
		soundManager.timeSound = EffectCooldowns;
	}

	private static void BuildMainMenu()
	{
		new GameObject("Menu").AddComponent<ZaltevikGUIMenu>();
		new GameObject("Center").AddComponent<ZaltevikMenuCenter>();
		new GameObject("Worlds").AddComponent<GameMenuWorld>();
		new GameObject("Levels").AddComponent<GameMenuLevel>();
	}

	private static void BuildLevel()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);

		GameObject game = new GameObject("Game");
		game.AddComponent<GameManager>();
		game.AddComponent<ZaltevikGameGUIManager>();

		new GameObject("Player").AddComponent<BoxCollider>();
		for(int i = 0; i < 3; i++)
		{
			GameObject star = new GameObject("Star" + (i + 1));
			// With i 0 to 2 this places Star1 to Star3 at x -2, 0 and 2, all at y 1.
			star.transform.position = new Vector3(i * 2 - 2, 1, 0);
			star.AddComponent<Renderer>();
			// The collider lets the star be hit; Program.NextStar treats a star without one as
			// already taken.
			star.AddComponent<BoxCollider>();
			star.AddComponent<GameStar>();
		}
	}
}
