// The scenes the engine would load, built as plain placeholders: the objects and components that
// the scripts look up, wired as their fields and comments say, created in the order that their
// Awake and Start calls need.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class Scenes
{
	/// <summary>
	/// Prefabs are registered first, so the scene builders below can load or instantiate them.
	/// </summary>
	public static void Register()
	{
		Prefabs.Register();
		Host.RegisterScene("Loader_Scene", LoaderScene);
		// Main_Menu and Level_Editor share one builder, and the flag adds the editor parts.
		Host.RegisterScene("Main_Menu", () => Game(false));
		Host.RegisterScene("Level_Editor", () => Game(true));
		Host.RegisterScene("Cutscene_Test", CutsceneTest);
	}

	static GameObject MainCamera()
	{
		// The main camera stands 20 units back, is tagged MainCamera and has an orthographic size
		// of 8.
		GameObject go = Obj("Main Camera", null, 0f, 0f, -20f);
		go.tag = "MainCamera";
		Add<Camera>(go, c => c.orthographicSize = 8f);
		return go;
	}

	static void LoaderScene()
	{
		MainCamera();
		GameObject parent = Obj("Texture Loader Parent", null);
		// The loader gets an empty parent object to place the texture loader under.
		Add<LoaderScene>(Obj("Loader Scene", null), l => l.TextureLoaderParent = parent);
	}

	static void CutsceneTest()
	{
		MainCamera();
		// Loads the 50-tier copy of the first cutscene registered in Prefabs.
		GameObject cutscene = (GameObject)Object.Instantiate(Resources.Load("Cutscenes/50/Cutscene_1", typeof(GameObject)));
		// The animation name matches the clip name Prefabs gives Cutscene_1. The speed is 2.
		Add<CutsceneTestPlay>(Obj("Cutscene Test Play", null), p => { p.CutsceneObject = cutscene; p.CutsceneAnimationName = "Cutscene_1"; p.CutsceneSpeed = 2f; });
	}

	/// <summary>A panel under the UI root, with one container whose tween the transitions play.</summary>
	static GameObject Panel(string name, GameObject parent, string itemsName, Vector3 from, Vector3 to, out GameObject items)
	{
		// The items container starts at the tween's from position. Playing the tween forward moves
		// it to "to".
		GameObject panel = Obj(name, parent);
		items = Obj(itemsName, panel, from.x, from.y);
		Slide(items, from, to);
		return panel;
	}

	/// <summary>
	/// Hidden is 1000 units below the shown position.
	/// </summary>
	static readonly Vector3 Shown = Vector3.zero, Hidden = new Vector3(0f, -1000f, 0f);

	/// <summary>Main_Menu; with editor, Level_Editor: the same game plus the texture loader, LevelEditor and LevelLoader.</summary>
	public static void Game(bool editor)
	{
		GameObject camera = MainCamera();
		CameraFollow follow = Add<CameraFollow>(camera, f => f.targetHeightOffset = 3.2f);
		Add<PickUpObject>(camera);

		if (editor)
		{
			// In the editor the texture loader prefab is instantiated with DoLevelLoad turned off.
			GameObject loader = (GameObject)Object.Instantiate(Resources.Load("_GUITextureLoader", typeof(GameObject)));
			loader.GetComponent<GUITextureLoader>().DoLevelLoad = false;
			// The loader is parented under a new "Texture Loader Parent" object, as LoaderScene
			// also creates one.
			loader.transform.parent = Obj("Texture Loader Parent", null).transform;
		}

		// The UI: a root scaled to pixels, its camera, and the panels.
		GameObject ui = Obj("UI Root", null);
		ui.layer = UILayer;
		// With manualHeight 768 and this scale, 768 pixels span 2 world units, matching the UI
		// camera's orthographic size of 1. For example, y 384 maps to 384 × 2/768 = 1, the top
		// edge.
		ui.transform.localScale = Vector3.one * (2f / 768f);
		Add<UIRoot>(ui, r => r.manualHeight = 768);
		// The camera and every UI child inherit layer 5 from the root through Obj.
		GameObject uiCamera = Obj("UI Camera", ui, 0f, 0f, -500f);
		Add<Camera>(uiCamera, c => c.orthographicSize = 1f);
		Add<UICamera>(uiCamera);

		GameObject items;
		GameObject background = Obj("Background Panel", ui);
		GameObject backdrop = Sprite("Background", background, "Background").gameObject;
		// The backdrop is stretched three times wider and handed to ResizeWidth.
		backdrop.transform.localScale = new Vector3(3f, 1f, 1f);
		Add<ResizeWidth>(backdrop);
		Add<UITiledSprite>(Obj("Background Tile", background), s => s.spriteName = "Paper");

		// The main menu starts shown, and its tween moves it to hidden.
		GameObject mainMenu = Panel("Main Menu Panel", ui, "Main Menu Items", Shown, Hidden, out items);
		GameObject mainMenuItems = items;
		// Labels made with Label are not localised by Button's flag, so each gets
		// GUIUpdateLabelLocalisation directly.
		Label("Title", mainMenuItems, "TITLE", 0f, 250f).gameObject.AddComponent<GUIUpdateLabelLocalisation>();
		GameObject play = Button("Button - Play", mainMenuItems, "MENU_PLAY", 0f, 80f, true);
		ChangeState(play, GameManager.StateName.LevelSelect);
		Add<SoundPlayUIButton>(play, s => s.SoundName = "Button_Press");
		ChangeState(Button("Button - Options", mainMenuItems, "MENU_OPTIONS", 0f, 0f, true), GameManager.StateName.Options);
		ChangeState(Button("Button - Credits", mainMenuItems, "MENU_CREDITS", 0f, -80f, true), GameManager.StateName.Credits);
		GameObject exit = Button("Button - Exit", mainMenuItems, "MENU_EXIT", 0f, -160f, true);
		Add<GUIButtonExit>(exit);
		// The exit button is marked for deletion on iOS.
		Add<DeleteOnPlatform>(exit, d => d.DeleteOnIOS = true);

		GameObject options = Panel("Options Panel", ui, "Options Items", Shown, Hidden, out items);
		GameObject optionsItems = items;
		GoBack(Button("Button - Options Back", optionsItems, "BACK", -400f, -300f, true));
		Add<GUIButtonResetProgress>(Button("Button - Reset Progress", optionsItems, "RESET_PROGRESS", 0f, -200f, true));
		// The unlock button is wired further down, once the level button loader object exists.
		GameObject unlock = Button("Button - Unlock All", optionsItems, "UNLOCK_ALL", 200f, -200f, true);
		// The sound options hang from the panel, not from its items. They have their own tween,
		// listed as the options' delayed items.
		GameObject sound = Obj("Sound Options", options);
		Slide(sound, Shown, Hidden);
		string[] categories = { "Music", "SFX" };
		for (int i = 0; i < categories.Length; i++)
		{
			string category = categories[i];
			// Sliders sit at y 100 and 0, with their mute buttons 250 to the right.
			GameObject slider = Obj("Slider - " + category, sound, 0f, 100f - i * 100f);
			Add<UISlider>(slider);
			Add<GUIControlSound>(slider, s => s.AudioCategoryName = category);
			GameObject mute = Obj("Button - Mute " + category, sound, 250f, 100f - i * 100f);
			Add<UIButton>(mute);
			Add<BoxCollider>(mute, b => b.size = new Vector3(80f, 80f, 1f));
			Add<UISlicedSprite>(Obj("Background", mute), s => s.spriteName = "Button_Background");
			Sprite("Icon", mute, "Speaker");
			// The same component drives the mute button, switched from slider to button mode.
			Add<GUIControlSound>(mute, s => { s.AudioCategoryName = category; s.IsSlider = false; s.IsButton = true; });
		}

		// Credits run the other way from the main menu: they start hidden and tween into view.
		GameObject credits = Panel("Credits Panel", ui, "Credits Items", Hidden, Shown, out items);
		Label("Credits Text", items, "CREDITS_TEXT", 0f, 100f).gameObject.AddComponent<GUIUpdateLabelLocalisation>();
		GoBack(Button("Button - Credits Back", items, "BACK", -400f, -300f, true));
		ChangeState(Button("Button - Credits Play", items, "MENU_PLAY", 400f, -300f, true), GameManager.StateName.LevelSelect);

		GameObject levelSelect = Panel("Level Select Panel", ui, "Level Select Items", Shown, Hidden, out items);
		GameObject levelSelectItems = items;
		Label("Level Select Heading", levelSelectItems, "LEVEL_SELECT", 0f, 330f).gameObject.AddComponent<GUIUpdateLabelLocalisation>();
		GoBack(Button("Button - Level Select Back", levelSelectItems, "BACK", -420f, 300f, true));
		// The level strip starts 1920 to the right and slides to the centre. The transition
		// manager plays it as a delayed item.
		GameObject strip = Obj("Level Strip", levelSelect, 1920f, 0f);
		Slide(strip, new Vector3(1920f, 0f, 0f), Vector3.zero);
		GameObject viewport = Obj("Level Select Viewport", levelSelect);
		// The viewport corners span 1024 by 768 UI units, centred on the panel.
		Add<UIViewport>(viewport, v =>
		{
			v.sourceCamera = uiCamera.GetComponent<Camera>();
			v.topLeft = Obj("Viewport Top Left", levelSelect, -512f, 384f).transform;
			v.bottomRight = Obj("Viewport Bottom Right", levelSelect, 512f, -384f).transform;
		});

		// This object is created before the arrow buttons are wired, so CallFunction can target
		// it. The loader component is added once the strip and arrows exist.
		GameObject levelLoader = Obj("Level Button Loader", ui);
		GameObject left = Button("Button - Page Left", levelSelectItems, "<", -470f, 77f);
		GameObject right = Button("Button - Page Right", levelSelectItems, ">", 470f, 77f);
		CallFunction(left, levelLoader, "GoBackwardPage");
		CallFunction(right, levelLoader, "GoForwardPage");
		CallFunction(unlock, levelLoader, "UnlockAllLevels");
		GUILevelButtonLoader buttonLoader = Add<GUILevelButtonLoader>(levelLoader, l => { l.LevelButtonContainer = strip; l.LeftArrow = left; l.RightArrow = right; });

		GameObject manifest = Panel("Manifest Panel", ui, "Manifest Items", Shown, Hidden, out items);
		GameObject grid = Obj("Manifest Grid", items, -300f, 200f);
		// The grid is made of 140-unit cells, four to a row. Both GameManager and LevelGenerator
		// receive it.
		Add<UIGrid>(grid, g => { g.cellWidth = 140f; g.cellHeight = 140f; g.maxPerLine = 4; });
		GameObject embark = Button("Button - Embark", items, "EMBARK", 400f, -300f, true);
		Sprite("Icon", embark, "Embark");
		Add<TweenColor>(embark, t => t.enabled = false);
		ChangeState(embark, GameManager.StateName.InGame);

		GameObject pause = Panel("Pause Panel", ui, "Pause Items", Hidden, Shown, out items);
		// The pause button sits on the panel outside Pause Items, so the pause items' tween does
		// not move it.
		GameObject pauseButton = Obj("Button - Pause", pause, 460f, 330f);
		Add<UIButton>(pauseButton);
		Add<BoxCollider>(pauseButton, b => b.size = new Vector3(80f, 80f, 1f));
		Sprite("Icon", pauseButton, "Pause_Pause_Icon");
		// Toggle is set instead of a state.
		Add<GUIOnClickChangeState>(pauseButton, c => c.Toggle = true);
		GameObject restart = Button("Button - Restart", items, "RESTART", 0f, 60f, true);
		// Restart gets a GUIOnClickChangeState with no state set. GameManager also receives this
		// button.
		Add<GUIOnClickChangeState>(restart);
		ChangeState(Button("Button - Pause Level Select", items, "LEVELS", 0f, -60f, true), GameManager.StateName.LevelSelect);
		// Leave Early is an empty object handed to GameManager.
		GameObject leaveEarly = Obj("Button - Leave Early", pause, 460f, 250f);

		GameObject inGame = Obj("In Game Panel", ui);
		UILabel score = Label("Score Label", inGame, "SCORE: 00000", -380f, 340f);
		GameObject multiplier = Obj("Multiplier", inGame, -380f, 290f);
		// The multiplier can slide up to y 500 and turn 90 degrees. Both tweens start stopped.
		Slide(multiplier, new Vector3(-380f, 290f, 0f), new Vector3(-380f, 500f, 0f));
		Add<TweenRotation>(multiplier, t => { t.to = new Vector3(0f, 0f, 90f); t.enabled = false; });
		UILabel multiplierLabel = Label("Multiplier Label", multiplier, "X 0");
		GameObject progressBoat = Sprite("Progress Boat", inGame, "Progress_Boat", -415f, -340f).gameObject;

		GameObject success = Panel("In Game Success Panel", ui, "Success Items", Shown, Hidden, out items);
		UILabel successHeading = Label("Level Success Heading", items, string.Empty, 0f, 300f);
		UILabel finalScore = Label("Final Score", items, string.Empty, 0f, -120f);
		GameObject bells = Obj("End Bells", items);
		List<GameObject> bellList = new List<GameObject>();
		for (int i = 1; i <= 5; i++)
		{
			// The bells sit at x -200, -100, 0, 100 and 200 (i = 1 to 5). Each starts at y 600 and
			// slides down to 100.
			GameObject bell = Sprite("End Bell " + i, bells, "Bell_Gold", -300f + i * 100f, 600f).gameObject;
			Slide(bell, new Vector3(-300f + i * 100f, 600f, 0f), new Vector3(-300f + i * 100f, 100f, 0f));
			bellList.Add(bell);
		}
		Add<GUIShowEndBells>(bells, b => b.Bells = bellList);
		GoBack(Button("Button - Success Level Select", items, "LEVELS", -300f, -300f, true));
		ChangeState(Button("Button - Success Restart", items, "RESTART", 0f, -300f, true), GameManager.StateName.ManifestRestarting);
		Add<GUINextLevelButton>(Button("Button - Next Level", items, "NEXT_LEVEL", 300f, -300f, true));

		GameObject failure = Panel("In Game Failure Panel", ui, "Failure Items", Shown, Hidden, out items);
		UILabel failHeading = Label("Level Fail Heading", items, string.Empty, 0f, 300f);
		GoBack(Button("Button - Failure Level Select", items, "LEVELS", -200f, -300f, true));
		ChangeState(Button("Button - Retry", items, "RETRY", 200f, -300f, true), GameManager.StateName.ManifestRestarting);

		GameObject tutorial = Obj("Tutorial Panel", ui);
		GameObject pages = Obj("Tutorial Pages", tutorial, 1920f, 0f);
		// Pages start 1920 to the right, but this tween's from and to are both zero.
		Slide(pages, Vector3.zero, Vector3.zero);
		for (int page = 1; page <= 4; page++)
		{
			// Pages are spaced 1920 apart inside the container: 0, 1920, 3840, 5760.
			GameObject p = Obj("Tutorial Page " + page, pages, (page - 1) * 1920f, 0f);
			Label("Tutorial Text", p, "TUTORIAL_" + page).gameObject.AddComponent<GUIUpdateLabelLocalisation>();
			// The state is computed from Tutorial1. On page 3, Previous goes to Tutorial1 + 1 and
			// Next to Tutorial1 + 3. This assumes the tutorial states are consecutive in
			// GameManager.StateName.
			if (page > 1) ChangeState(Button("Button - Tutorial Previous", p, "PREVIOUS", -300f, -300f, true), GameManager.StateName.Tutorial1 + page - 2);
			if (page < 4) ChangeState(Button("Button - Tutorial Next", p, "NEXT", 300f, -300f, true), GameManager.StateName.Tutorial1 + page);
			else ChangeState(Button("Button - Tutorial Done", p, "DONE", 300f, -300f, true), GameManager.StateName.Manifest);
		}

		GameObject cutscenePanel = Panel("Cutscene Panel", ui, "Cutscene Items", Hidden, Shown, out items);
		Sprite("Cutscene Border", items, "Cutscene_Border");

		GameObject congrats = Panel("Congrats Panel", ui, "Congrats Items", Hidden, Shown, out items);
		Label("Congrats Text", items, "CONGRATS", 0f, 100f).gameObject.AddComponent<GUIUpdateLabelLocalisation>();
		GoBack(Button("Button - Congrats Credits", items, "MENU_CREDITS", 0f, -300f, true));

		// The touch overlay: the finger fades in where the screen is touched.
		GameObject overlayPanel = Obj("Touch Overlay Panel", ui);
		GameObject finger = Obj("Touch Finger", overlayPanel);
		UISprite fingerSprite = Sprite("Finger Sprite", finger, "Finger");
		// The overlay controller is a root object outside the UI. The finger's colour tween
		// reports TweenComplete to it.
		GameObject overlay = Obj("Touch Overlay", null);
		Add<TweenColor>(fingerSprite.gameObject, t => { t.enabled = false; t.eventReceiver = overlay; t.callWhenFinished = "TweenComplete"; });
		Add<ShowTouchOverlay>(overlay, o => { o.OverlayEnabled = true; o.OverlayPanel = overlayPanel; o.OverlayFinger = finger; });

		// The world behind the menu: backdrop and title waves, the fade, the sun, sky, rain and stars.
		GameObject menuBackground = Obj("Main Menu Background", null, 0f, 0f, 5f);
		GameObject scenery = Obj("Main Menu Scenery", menuBackground);
		Slide(scenery, Shown, new Vector3(0f, -20f, 0f));
		for (int i = 1; i <= 2; i++)
		{
			// Wave i sits at y -6 - i (so -7 and -8). It moves between x -2i and 2i over 3 + i
			// seconds.
			GameObject wave = Obj("Main Menu Wave " + i, scenery, 0f, -6f - i);
			ExSprite(wave, 30f, 4f);
			Add<MoveMainMenuWaves>(wave, m => { m.FromPosition = new Vector3(-2f * i, -6f - i, 0f); m.ToPosition = new Vector3(2f * i, -6f - i, 0f); m.Duration = 3f + i; });
		}

		// As a child of the camera at local z 1, the black fade sits just in front of it and is
		// resized to fill the view.
		GameObject fade = Obj("Fade Out", camera, 0f, 0f, 1f);
		Add<MeshRenderer>(fade, r => r.sharedMaterial = new Material { name = "Fade", color = Color.black });
		Add<ResizeFillCamera>(fade);

		GameObject gameRoot = Obj("Game Root", null);
		// The two suns sit 6 above and below the centre at z 8, each with a SetSize.
		GameObject sunTop = Obj("Sun Top", null, 0f, 6f, 8f);
		ExSprite(sunTop, 512f, 256f);
		Add<SetSize>(sunTop);
		GameObject sunBottom = Obj("Sun Bottom", null, 0f, -6f, 8f);
		ExSprite(sunBottom, 512f, 256f);
		Add<SetSize>(sunBottom);
		RageSpline[] gradients = new RageSpline[3];
		string[] gradientNames = { "Mid", "Top", "Bottom" };
		// Indices 0, 1 and 2 follow the names Mid, Top and Bottom, as the generator fields below
		// read them. They are placed at y 8, 0 and -8.
		for (int i = 0; i < 3; i++) gradients[i] = Add<RageSpline>(Obj("Background Gradient " + gradientNames[i], null, 0f, 8f - 8f * i, 20f), g => g.fillColor2 = new Color(0.8f, 0.9f, 1f));
		GameObject backgroundWave = Obj("Background Wave", null, 0f, -4f, 10f);
		ExSprite(backgroundWave, 60f, 6f);
		GameObject rain = Obj("Rain", null, 0f, 0f, -5f);
		Add<MeshRenderer>(rain, r => r.sharedMaterial = new Material { name = "Rain" });
		// The rain texture scrolls on Y at speed -1.
		Add<ScrollTexture>(rain, s => { s.ScrollY = true; s.YScrollSpeed = -1f; });
		GameObject stars = Obj("Stars", null, 0f, 4f, 15f);
		ExSprite(stars, 30f, 8f);

		// Transitions before GameManager starts, and GameManager before the level generator.
		GUITransitionManager transitions = Add<GUITransitionManager>(Obj("GUI Transition Manager", null), t =>
		{
			// These panel and item fields reuse the objects built above, so this runs after all
			// the panels exist.
			t.LevelButtonLoader = buttonLoader;
			t.BackgroundPanel = background;
			t.MainMenuPanel = mainMenu;
			t.OptionsPanel = options;
			t.CreditsPanel = credits;
			t.LevelSelectPanel = levelSelect;
			t.ManifestPanel = manifest;
			t.PausePanel = pause;
			t.InGamePanel = inGame;
			t.InGameSuccessPanel = success;
			t.InGameFailurePanel = failure;
			t.TutorialPanel = tutorial;
			t.MainMenuBackground = menuBackground;
			t.CutscenePanel = cutscenePanel;
			t.CongratsPanel = congrats;
			t.MainMenuItemsToMove = new List<GameObject> { mainMenuItems };
			t.OptionsItemsToMove = new List<GameObject> { optionsItems };
			t.OptionsItemsToMoveDelay = new List<GameObject> { sound };
			// Find looks up the itemsName given to Panel. Renaming one there without changing it
			// here leaves Find null, and .gameObject then throws.
			t.CreditsItemsToMove = new List<GameObject> { credits.transform.Find("Credits Items").gameObject };
			t.LevelSelectItemsToMove = new List<GameObject> { levelSelectItems };
			t.LevelSelectItemsToMoveDelay = new List<GameObject> { strip };
			t.ManifestItemsToMove = new List<GameObject> { manifest.transform.Find("Manifest Items").gameObject };
			t.InGamePauseItemsToMove = new List<GameObject> { pause.transform.Find("Pause Items").gameObject };
			t.InGameSuccessItemsToMove = new List<GameObject> { success.transform.Find("Success Items").gameObject };
			t.InGameFailureItemsToMove = new List<GameObject> { failure.transform.Find("Failure Items").gameObject };
			t.TutorialItemsToMove = new List<GameObject> { pages };
			t.MainMenuBackgroundToMove = new List<GameObject> { scenery };
			t.CutsceneItemsToMove = new List<GameObject> { cutscenePanel.transform.Find("Cutscene Items").gameObject };
			t.CongratsItemsToMove = new List<GameObject> { congrats.transform.Find("Congrats Items").gameObject };
		});

		Add<GameManager>(Obj("Game Manager", null), g =>
		{
			// A fresh physics material is used, not the one on the boat prefab's collider.
			g.BoatPhysics = new PhysicMaterial { name = "Boat Physics" };
			g.ManifestGrid = grid;
			g.EmbarkButton = embark;
			g.PauseButton = pauseButton;
			g.RestartButton = restart;
			g.ScoreLabel = score;
			g.MultiplierLabel = multiplierLabel;
			g.ProgressBoat = progressBoat;
			g.LevelButtonLoader = buttonLoader;
			g.IngamePanel = inGame;
			g.LevelSuccessHeading = successHeading;
			g.LevelFailHeading = failHeading;
			g.FinalScoreLabel = finalScore;
			g.LeaveEarlyButton = leaveEarly;
			g.FadeOut = fade;
			// There is one speed per cutscene, five in all.
			g.CutsceneSpeeds = new float[] { 2f, 2f, 2f, 2f, 2f };
		});
		// Separate root objects that read the saved Music and SFX settings, created after
		// GameManager.
		for (int i = 0; i < categories.Length; i++)
		{
			string category = categories[i];
			Add<GUIControlSound>(Obj("Sound Setting - " + category, null), s => { s.AudioCategoryName = category; s.IsSlider = false; s.IsGlobalSettingReader = true; });
		}

		// At z 10 the wave, 10 in front of its generator, lies on the cargo's plane.
		GameObject generator = Obj("Level Generator", null, 0f, 0f, 10f);
		Add<LevelGenerator>(generator, l =>
		{
			l.GameRoot = gameRoot;
			l.ManifestGrid = grid;
			l.SunTop = sunTop;
			l.SunBottom = sunBottom;
			l.BackgroundGradientMid = gradients[0];
			l.BackgroundGradientTop = gradients[1];
			l.BackgroundGradientBottom = gradients[2];
			l.BackgroundWave = backgroundWave;
			l.Rain = rain;
			l.Stars = stars;
		});
		// The wave list starts empty and stays empty in Main_Menu.
		WaveCreator waves = Add<WaveCreator>(generator, w => w.wavePoints = new List<WaveCreator.PointDetail>());
		if (editor)
		{
			// Eight points lie at x 0 to 140, 20 apart, with y alternating 0 and 1. Only indices 2
			// to 5 are editable.
			for (int i = 0; i < 8; i++) waves.wavePoints.Add(new WaveCreator.PointDetail { PointX = i * 20f, PointY = i % 2 == 0 ? 0f : 1f, Editable = i >= 2 && i < 6 });
			// The handle prefabs are registered with no path and referenced directly.
			GameObject point = Host.Asset(() => Handle("Control Point", 1)), handle = Host.Asset(() => Handle("Handle Point", 1)), line = Host.Asset(() => Handle("Handle Line", 2));
			Add<LevelEditor>(generator, e => { e.mc = camera.GetComponent<Camera>(); e.controlPointPrefab = point; e.handleControlPointPrefab = handle; e.handleLinePrefab = line; });
			// LevelLoader is pointed at the generator's LevelGenerator, added above.
			Add<LevelLoader>(Obj("Level Loader", null), l => l.Generator = generator.GetComponent<LevelGenerator>());
		}
	}

	/// <summary>An editor handle: a small shape of that many points.</summary>
	static GameObject Handle(string name, int points)
	{
		GameObject go = Obj(name, null);
		RageSpline spline = Add<RageSpline>(go);
		// Points are laid along x at 0, 1 and so on, each with a 0.25 handle along x. A handle
		// line gets two points, the others one.
		for (int i = 0; i < points; i++) spline.AddPoint(i, new Vector3(i, 0f, 0f), new Vector3(0.25f, 0f, 0f));
		return go;
	}
}
