// The example host's scenes: the objects, components and public field values that the scene files of the
// game would hold, built in code. Textures and clips are blank placeholders named for what they show or
// sound. The screen is 6.7 units wide and 10 high around the camera.
using UnityEngine;

/// <summary>
/// Engine.Load calls Build through Engine.builder while it counts as building. So the Awake of
/// every script placed here runs only after the whole level exists and every public field below is
/// set.
/// </summary>
public static class Scenes
{
	public static void Build(string level)
	{
		GameObject camera = Thing("Main Camera", "MainCamera", 0, 0, -10, 1, 1, null);
		camera.AddComponent<Camera>();
		if (level == "Menu")
		{
			Menu();
		}
		else if (level == "GamePlay")
		{
			GamePlay(camera.transform);
		}
		else if (level == "Leaderboard")
		{
			Leaderboard();
		}
	}

	static void Menu()
	{
		GameObject menu = Thing("MenuController", "MenuController", 0, 0, 0, 1, 1, null);
		menu.AddComponent<AudioSource>().clip = Clip("menu-music");
		MenuController controller = menu.AddComponent<MenuController>();
		controller.m_buttonAudioClip = Clip("click");
		controller.m_soundButton = Button("SoundButton", 1.5f, -2, null, "sound-off", "sound-on", true);
		// Positions are in world units on a screen 10 high, so y runs from -5 to 5. The names
		// matter, since Host.Point aims a tap at the newest object with that name.
		Button("PlayButton", 0, 1, null, "play");
		Button("LeaderboardButton", 0, -0.5f, null, "leaderboard");
		Button("HelpButton", -1.5f, -2, null, "help");
		Button("RateButton", -1.5f, -3.2f, null, "rate");
		Button("MoreFreeAppsButton", 1.5f, -3.2f, null, "more-free-apps");
		Button("AdsBarButton", 0, -4.5f, null, "ads-bar");
		controller.m_adsBarController = Thing("AdsBar", "Untagged", 0, -4.5f, 0, 1, 1, null).AddComponent<TGAdsBarController>();
		Thing("TGCustomAds", "TGCustomAds", 0, 0, 0, 1, 1, null).AddComponent<TGCustomAds>();

		// Engine.Prefab takes the overlay and its children out of the scene, so their scripts get
		// no Awake or Update. At z -2 it lies in front of the buttons at 0.
		GameObject help = Overlay("HelpScreen", -2, "help-screen", null);
		help.AddComponent<HelpScreenController>().m_buttonAudioClip = controller.m_buttonAudioClip;
		// Children must be attached before Prefab runs, since Prefab walks only the children
		// present then.
		Button("CloseButton", 2.4f, 4, help.transform, "close");
		// A clone gets copies of public fields. The click clip lies outside the tree, so clones
		// share this one clip.
		controller.m_helpScreenPrefab = Engine.Prefab(help);
		GameObject loading = Overlay("LoadingScreen", -3, "loading-screen", null);
		loading.AddComponent<LoadingScreenController>();
		controller.m_loadingScreenPrefab = Engine.Prefab(loading);
		controller.m_ratingScreenPrefab = RatingScreen(controller.m_buttonAudioClip);
	}

	/// <summary>
	/// The player flies right at 3 units a second; a tap about every half second keeps its height. Pipe
	/// patterns are 4 apart with a gap of 3 around heights near 0; the ground is at -4 and below.
	/// </summary>
	static void GamePlay(Transform camera)
	{
		AudioClip click = Clip("click");
		camera.position = new Vector3(0.8f, 0, -10);
		// Children of the camera move with it, and local z 15 puts the background at world z 5,
		// behind everything. Neither it nor the player is a trigger, so Engine.Move never reports
		// their overlap.
		Solid("Background", "Untagged", 0, 0, 15, 7, 10, camera, false);
		// Centred at 5.25 with height 0.5, the trigger spans 5 to 5.5, just above the top edge of
		// the screen.
		Solid("TopTrigger", "TopTrigger", 0, 5.25f, 0, 8, 0.5f, camera, true);
		Button("PauseButton", 2.8f, 4.4f, camera, "pause");

		// The player's collider is not a trigger, so it gets OnTriggerEnter only from trigger
		// colliders: top, pipes, score gaps and ground.
		GameObject player = Solid("Player", "Player", 0, 0, 0, 0.5f, 0.5f, null, false);
		player.AddComponent<Rigidbody>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.m_forwardVelocity = 3;
		control.m_upwardForce = 2.65f;
		control.m_helpImage = Overlay("HelpImage", 1, "tap-to-flap", camera);
		control.m_helpImage.transform.localScale = new Vector3(2, 1.5f, 1);
		control.m_getReadyText = Text("GetReady", "Get Ready!", 0, 2.5f, camera).gameObject;
		control.m_ScoreMesh = Text("Score", "", 0, 4, camera);
		control.m_scoreAudioClip = Clip("score");
		control.m_TapAudioClip = Clip("flap");

		GameController game = Thing("GameController", "GameController", 0, 0, 0, 1, 1, null).AddComponent<GameController>();
		game.m_player = player;
		game.m_buttonAudioClip = click;
		game.m_FallingAudioClip = Clip("falling");
		game.m_xStart = 6;
		game.m_distanceBetweenPatterns = 4;
		game.m_distanceToRemove = 5;
		// Each entry is one pattern's gap centre. The list must keep five entries, since
		// m_bottomEndsLoaded has room for five and is filled in the same loop.
		float[] gapHeights = { 0, 0.3f, -0.3f, 0.15f, -0.15f };
		game.m_pipePatternsLoaded = new GameObject[gapHeights.Length];
		game.m_bottomEndsLoaded = new GameObject[5];
		for (int i = 0; i < gapHeights.Length; i++)
		{
			// Patterns start off screen at x -50. Pipes at ±5.5 with height 8 have inner edges at
			// ±1.5, so the gap is 3 high around the pattern's height: for 0.3 it runs from -1.2 to
			// 1.8.
			Transform pattern = Thing("Pattern" + i, "Untagged", -50, gapHeights[i], 0, 1, 1, null).transform;
			Solid("UpperPipe", "Pipe", 0, 5.5f, 0, 1, 8, pattern, true).AddComponent<Obstacle>();
			Solid("LowerPipe", "Pipe", 0, -5.5f, 0, 1, 8, pattern, true).AddComponent<Obstacle>();
			Solid("ScoreTrigger", "ScoreTrigger", 0, 0, 0, 0.2f, 3, pattern, true);
			game.m_pipePatternsLoaded[i] = pattern.gameObject;
			// Ground pieces are not children of a pattern; each spans y -5 to -4 and one unit
			// either side of its centre.
			game.m_bottomEndsLoaded[i] = Solid("Ground" + i, "BottomTrigger", 0, -4.5f, 0, 2, 1, null, true);
			game.m_bottomEndsLoaded[i].AddComponent<Obstacle>();
		}

		// Kept in front of the camera, so that a pause screen made from it shows where the camera is.
		GameObject pause = Overlay("PauseScreen", 5, "pause-screen", camera);
		PauseScreenController pauseController = pause.AddComponent<PauseScreenController>();
		pauseController.m_buttonAudioClip = click;
		Button("ContinueButton", 0, 1, pause.transform, "continue");
		Button("MenuButton", 0, -0.5f, pause.transform, "menu");
		pauseController.m_soundButton = Button("SoundButton", 0, -2, pause.transform, "sound-off", "sound-on", true);
		game.m_pauseScreenPrefab = Engine.Prefab(pause);
	}

	static void Leaderboard()
	{
		// The LeaderboardController tag is what RatingScreenController.Resume looks for to resume
		// this controller.
		LeaderboardController controller = Thing("Leaderboard", "LeaderboardController", 0, 0, 0, 1, 1, null).AddComponent<LeaderboardController>();
		controller.m_buttonAudioClip = Clip("click");
		controller.m_gameOverSoundAudioClip = Clip("game-over");
		// Indexes 0 to 9 are written, so m_names and m_scores must already hold ten slots. Rows
		// are 0.7 apart, from y 3.5 down to -2.8.
		for (int i = 0; i < 10; i++)
		{
			controller.m_names[i] = Text("Name" + (i + 1), "", -1.5f, 3.5f - 0.7f * i, null);
			controller.m_scores[i] = Text("Score" + (i + 1), "", 1.5f, 3.5f - 0.7f * i, null);
		}
		Button("ReplayButton", -2, -4, null, "replay");
		Button("MenuButton", 0, -4, null, "menu");
		Button("ShareButton", 2, -4, null, "share");
		controller.m_ratingScreenPrefab = RatingScreen(controller.m_buttonAudioClip);
		Thing("TGCustomAds", "TGCustomAds", 0, 0, 0, 1, 1, null).AddComponent<TGCustomAds>();
	}

	/// <summary>
	/// RateButton and CloseButton are the names RatingScreenController.TouchUpAt acts on; under
	/// other names these buttons do nothing.
	/// </summary>
	static GameObject RatingScreen(AudioClip click)
	{
		GameObject rating = Overlay("RatingScreen", -2, "rating-screen", null);
		rating.AddComponent<RatingScreenController>().m_buttonAudioClip = click;
		Button("RateButton", 0, 0, rating.transform, "rate");
		Button("CloseButton", 2.4f, 4, rating.transform, "close");
		return Engine.Prefab(rating);
	}

	/// <summary>
	/// Engine.Overlap reads localScale as a collider's box size and position as its centre, so
	/// width and height double as the collision size.
	/// </summary>
	static GameObject Thing(string name, string tag, float x, float y, float z, float width, float height, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(width, height, 1);
		return go;
	}

	static GameObject Solid(string name, string tag, float x, float y, float z, float width, float height, Transform parent, bool trigger)
	{
		GameObject go = Thing(name, tag, x, y, z, width, height, parent);
		go.AddComponent<Collider>().isTrigger = trigger;
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Every button is tagged Button with a 1.2 by 0.8 solid collider. Without a pressed name the
	/// second texture is the first plus -pressed, so play gives play-pressed.
	/// </summary>
	static GameObject Button(string name, float x, float y, Transform parent, string texture, string pressed = null, bool toggle = false)
	{
		GameObject go = Solid(name, "Button", x, y, 0, 1.2f, 0.8f, parent, false);
		ButtonState state = go.AddComponent<ButtonState>();
		state.m_texture1 = new Texture2D { name = texture };
		state.m_texture2 = new Texture2D { name = pressed ?? texture + "-pressed" };
		state.m_isToggle = toggle;
		return go;
	}

	/// <summary>
	/// A full-screen picture at depth z, in front of what is further away.
	/// </summary>
	static GameObject Overlay(string name, float z, string texture, Transform parent)
	{
		// Has no Collider and is tagged Untagged, so Engine.Move never tests it and Host.Look does
		// not list it. It is 6.6 wide, just inside the 6.7-unit screen.
		GameObject go = Thing(name, "Untagged", 0, 0, z, 6.6f, 10, parent);
		go.AddComponent<Renderer>().sharedMaterial.mainTexture = new Texture2D { name = texture };
		return go;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static TextMesh Text(string name, string text, float x, float y, Transform parent)
	{
		// The Renderer is added because Host.Look prints only text whose renderer is enabled.
		TextMesh mesh = Thing(name, "Untagged", x, y, 0, 1, 1, parent).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.gameObject.AddComponent<Renderer>();
		return mesh;
	}
}
