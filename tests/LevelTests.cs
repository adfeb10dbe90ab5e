/*
 * Plays levels end to end through the Play helpers. Most tests open a level from level select with
 * Level or Sail, act through typed commands such as click, enter, leave, touch and wait, then read
 * the game state, label text, saved prefs and the output log. Generate skips the menus and builds
 * a level straight from its resource file, and one test unparents a cargo object by hand. Every
 * test begins with a fresh Play.Start, so no test depends on another having run first.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 6 to 15: a level from its file, the manifest, dragging, the voyage, its end, pausing, next levels, tutorial, cutscenes.</summary>
public class LevelTests
{
	/// <summary>
	/// Reads the first UILabel under a manifest button, which holds its remaining count as text
	/// such as "X 2".
	/// </summary>
	static string Shown(GameObject button) { return button.GetComponentInChildren<UILabel>().text; }

	/// <summary>
	/// Finds a manifest button by its cargo's clone name. It returns null once the button has been
	/// removed after its last cargo is taken, and several asserts rely on that.
	/// </summary>
	static GameObject Manifest(string cargo) { return Find("Button - Manifest - " + cargo + "(Clone)"); }

	/// <summary>
	/// A property rather than a stored value, so each read fetches the spline of whatever wave the
	/// LevelGenerator singleton built last. This matters when Generate rebuilds levels within one
	/// test.
	/// </summary>
	static IRageSpline Wave { get { return LevelGenerator.getInstance().GetComponent<WaveCreator>().GetIRageSpline(); } }

	[Fact]
	public void OpeningALevelBuildsItFromItsFile()
	{
		// Level opens level 2 with level 1 already scored, so it is unlocked. Its manifest is
		// expected to list two boxes, an animal and dynamite.
		Level(2);
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal("X 2", Shown(Manifest("Box")));
		Assert.Equal("X 1", Shown(Manifest("Animal")));
		Assert.Equal("X 1", Shown(Manifest("Dynamite")));
		Assert.True(Active("Boat(Clone)") && Active("Dock_Start(Clone)") && Active("Dock_Finish(Clone)") && Active("Wave"));
		Assert.True(Active("Island(Clone)") && Active("Lighthouse(Clone)"));
		// Only the top sun shows for this level, and the other sky and weather objects must be
		// absent, since Active is true only when Find returns an object.
		Assert.True(Active("Sun Top") && !Active("Sun Bottom") && !Active("Rain") && !Active("Stars"));
		Assert.Equal(12f, GameManager.getInstance().ScrollSpeed);
		// The gradient's red channel is compared as a byte value over 255, to three decimal
		// places.
		Assert.Equal(74f / 255f, LevelGenerator.getInstance().BackgroundGradientMid.fillColor1.r, 3);
		Assert.Equal(8, Wave.GetPointCount());
		// The checkpoint line must appear exactly once, so opening the level must not log its
		// start twice.
		Assert.Equal(1, Host.Output.Count(l => l == "Checkpoint: Level 02 - Started"));
		Assert.Equal(1920f, Get<GUITransitionManager>("GUI Transition Manager").LevelSelectItemsToMoveDelay[0].transform.localPosition.x);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Builds a level without level select or manifest buttons: a fresh start, a wait, then the
	/// level's text resource loaded by a two-digit name (3 gives Levels/Level03), and a short wait
	/// after it.
	/// </summary>
	static void Generate(int level)
	{
		Start();
		Run("wait 1");
		LevelGenerator.getInstance().GenerateLevel((TextAsset)Resources.Load("Levels/Level" + level.ToString("D2"), typeof(TextAsset)));
		Run("wait 0.1");
	}

	[Fact]
	public void LevelFilesReadOptionalNodesAndBuildWavesFromAbsoluteOrRelativeX()
	{
		Generate(3);
		// Level 3's seven points run 20 apart up to 80 and then jump 40 to 120. Level 4 below has
		// eight points, all 20 apart. Both end at 140.
		Assert.Equal(new float[] { 0, 20, 40, 60, 80, 120, 140 }, Enumerable.Range(0, Wave.GetPointCount()).Select(i => Wave.GetPosition(i).x));
		// GetEndX matches the x of the last point.
		Assert.Equal(140f, LevelGenerator.getInstance().GetComponent<WaveCreator>().GetEndX());
		// The squid is parented to the wave, so its local position is measured from the wave.
		Assert.Equal("Wave", Find("Squid(Clone)").transform.parent.name);
		Assert.Equal(new Vector3(40f, -12f, -1f), Find("Squid(Clone)").transform.localPosition);
		Assert.Equal(new Vector3(90f, 0f, 0f), Find("Squid_Disappear").transform.localPosition);
		// Generate calls Start each time, so each level is checked in a new scene.
		Generate(4);
		Assert.Equal(new float[] { 0, 20, 40, 60, 80, 100, 120, 140 }, Enumerable.Range(0, Wave.GetPointCount()).Select(i => Wave.GetPosition(i).x));
		Assert.True(Active("Rain") && !Active("Sun Top") && !Active("Sun Bottom") && !Active("Stars"));
		// The rain sound starts once for the rainy level.
		Assert.Equal(1, Play.Count("play Rain"));
		// Level 6 adds stars alongside the top sun, and level 7 swaps the top sun for the bottom
		// one.
		Generate(6);
		Assert.True(Active("Stars") && Active("Sun Top"));
		Generate(7);
		Assert.True(Active("Sun Bottom") && !Active("Sun Top"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ManifestButtonsSpawnCargoAndEmbarkOpensWhenAllIsAboard()
	{
		Level(2);
		// One tap spawns one box and drops the count from X 2 to X 1.
		Run("click \"Button - Manifest - Box(Clone)\"");
		GameObject box = Find("Box(Clone)");
		// The spawned box carries its mass, friction and fail points. The failPoints value of 5
		// matches the -5 shown when a box is lost in the voyage tests.
		Assert.Equal(10f, box.GetComponent<Rigidbody>().mass);
		Assert.Equal(0.5f, box.GetComponent<Collider>().sharedMaterial.dynamicFriction);
		Assert.Equal(5, box.GetComponent<CargoSettingsInGame>().failPoints);
		Assert.Equal("X 1", Shown(Manifest("Box")));
		// While the first box is on screen but not yet in the boat, the button is disabled. A
		// second tap is logged as not enabled, and no second box appears.
		Run("enter InsideScreen(Clone) Box(Clone)", "click \"Button - Manifest - Box(Clone)\"");
		Assert.Equal(1, Play.Count("is not enabled"));
		Assert.Null(Find("Box(Clone)", 2));
		// Landing the box in the boat turns the button back on.
		Run("enter \"Inside Boat\" Box(Clone)");
		Assert.True(Get<UIButton>("Button - Manifest - Box(Clone)").isEnabled);
		// Load gets index 2 because one box already exists. Taking the last box removes the Box
		// button altogether.
		Load("Box", 2);
		Assert.Null(Manifest("Box"));
		// Embark stays off until every cargo type is aboard: it is still off after the boxes and
		// the animal, and only the dynamite turns it on.
		Load("Animal");
		Assert.False(Get<UIButton>("Button - Embark").isEnabled);
		Load("Dynamite");
		Assert.True(Get<UIButton>("Button - Embark").isEnabled);
		// After embarking, the state is InGame and the game reports the voyage as started.
		Run("click \"Button - Embark\"", "wait 1");
		Assert.Equal(GameManager.StateName.InGame, State);
		Assert.True(GameManager.getInstance().HasStarted());
	}

	[Fact]
	public void CargoLostBeforeEmbarkingGoesBackToTheManifest()
	{
		Level(2);
		// The box goes aboard first, so that only the dynamite is loose when it is lost.
		Load("Box");
		// Once the dynamite is on screen, its button, whose count was 1, is gone.
		Run("click \"Button - Manifest - Dynamite(Clone)\"", "enter InsideScreen(Clone) Dynamite(Clone)");
		Assert.Null(Manifest("Dynamite"));
		// Leaving the screen before embarking destroys the dynamite and brings back its button,
		// showing X 1 and enabled. The lost sound plays once.
		Run("leave InsideScreen(Clone) Dynamite(Clone)", "wait 0.1");
		Assert.Null(Find("Dynamite(Clone)"));
		Assert.Equal("X 1", Shown(Manifest("Dynamite")));
		Assert.True(Get<UIButton>("Button - Manifest - Dynamite(Clone)").isEnabled);
		Assert.Equal(1, Play.Count("play Cargo_Lost"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CompositeCargoSharesItsMassAndTakesBothFrictions()
	{
		Level(3);
		// One tap spawns a bomb made of two bodies, each with its own mass and its own static
		// friction.
		Run("click \"Button - Manifest - Bomb(Clone)\"");
		Assert.Equal(2f, Find("Bomb Part").GetComponent<Rigidbody>().mass);
		Assert.Equal(6f, Find("Bomb Crate").GetComponent<Rigidbody>().mass);
		Assert.Equal(0.5f, Find("Bomb Part").GetComponent<Collider>().sharedMaterial.staticFriction);
		Assert.Equal(0.3f, Find("Bomb Crate").GetComponent<Collider>().sharedMaterial.staticFriction);
	}

	[Fact]
	public void AFingerDragsCargoThatIsNotLocked()
	{
		Level(2);
		Run("click \"Button - Manifest - Box(Clone)\"");
		GameObject box = Find("Box(Clone)");
		// The box's world position is turned into screen coordinates so that the touch lands on
		// it.
		Vector3 at = Camera.main.WorldToScreenPoint(box.transform.position);
		Run("touch " + at.x + " " + at.y, "wait 0.1");
		Assert.Same(box, PickUpObject.getInstance().PickedUpObject);
		// While the box is held its drag is raised to 5, and release puts it back to 0.
		Assert.Equal(5f, box.GetComponent<Rigidbody>().drag);
		Run("drag 600 500", "wait 0.1");
		// The pick-up joint follows the finger: its world x and y match the screen point 600, 500
		// converted to world space, to two places.
		Vector3 joint = Find("PickUpJoint").transform.position, wanted = Camera.main.ScreenToWorldPoint(new Vector3(600f, 500f, 0f));
		Assert.Equal(wanted.x, joint.x, 2);
		Assert.Equal(wanted.y, joint.y, 2);
		Run("release", "wait 0.1");
		Assert.Null(PickUpObject.getInstance().PickedUpObject);
		Assert.Equal(0f, box.GetComponent<Rigidbody>().drag);

		// Once the box has entered the wave it is locked, so the same touch picks nothing up.
		Run("enter Wave Box(Clone)", "touch " + at.x + " " + at.y, "wait 0.1");
		Assert.Null(PickUpObject.getInstance().PickedUpObject);
		// The box then leaves the screen, which before embarking sends it back to the manifest.
		// The test only requires that no errors follow.
		Run("release", "wait 0.1", "leave InsideScreen(Clone) Box(Clone)", "wait 0.1");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheVoyageScoresWithAClimbingMultiplierAndLostCargoCosts()
	{
		Sail();
		Assert.True(GameManager.getInstance().HasStarted());
		// Seven seconds into the voyage the multiplier has climbed to X 4 and points have built
		// up.
		Run("wait 7");
		Assert.Equal("X 4", Text("Multiplier Label"));
		// Substring(7) skips the first seven characters of the label before the number is parsed.
		int score = int.Parse(Text("Score Label").Substring(7));
		Assert.True(score > 10);
		Assert.True(Find("Progress Boat").transform.localPosition.x > -415f);
		// A box leaving the boat and then the screen costs its 5 fail points. With a score of 40,
		// for example, the label then reads 35, and the multiplier breaks back to X 1 with its
		// sound.
		Run("leave \"Inside Boat\" Box(Clone)", "leave InsideScreen(Clone) Box(Clone)");
		Assert.Equal("-5", Text("Label - Lose Points(Clone)"));
		Assert.Equal(score - 5, int.Parse(Text("Score Label").Substring(7)));
		Assert.Equal("X 1", Text("Multiplier Label"));
		Assert.Equal(1, Play.Count("play Multiplier_Break"));
		// Half a second later level 2 is still running, so one lost cargo alone does not fail it.
		Run("wait 0.5");
		Assert.Equal(GameManager.StateName.InGame, State);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TooFewCargoOnScreenFailsTheLevel()
	{
		Sail();
		// Losing one of level 2's four cargo keeps the level going. Losing a second box, which
		// leaves two aboard, fails it.
		Run("leave InsideScreen(Clone) Box(Clone)", "wait 0.5");
		Assert.Equal(GameManager.StateName.InGame, State);
		Run("leave InsideScreen(Clone) Box(Clone)", "wait 1");
		Assert.Equal(GameManager.StateName.InGameFailure, State);
		Assert.True(Active("In Game Failure Panel") && !Active("In Game Panel"));
		Assert.Equal("LEVEL 2 FAILED", Text("Level Fail Heading"));
		Assert.Equal(1, Play.Count("Analytics: event Level:Fail"));
		// Going back to level select destroys the boat and leaves time at normal speed.
		Run("click \"Button - Failure Level Select\"", "wait 2");
		Assert.Equal(GameManager.StateName.LevelSelect, State);
		Assert.Null(Find("Boat(Clone)"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CargoInTheWaterIsLockedAndCostsTheMultiplierOnce()
	{
		Level(2);
		// All cargo is landed before embarking, so the animal exists while the level is still on
		// its manifest.
		LoadManifest();
		// Entering the wave locks the animal and puts it on layer 12. Before embarking, this does
		// not cost a multiplier.
		Run("enter Wave Animal(Clone)");
		Assert.True(PickUpObject.getInstance().IsObjectLocked(Find("Animal(Clone)")));
		Assert.Equal(12, Find("Animal(Clone)").layer);
		Assert.False(Find("Animal(Clone)").GetComponent<CargoSettingsInGame>().GetLostMultiplier());
		// Leaving the wave unlocks the animal and turns its gravity back on.
		Run("leave Wave Animal(Clone)");
		Assert.False(PickUpObject.getInstance().IsObjectLocked(Find("Animal(Clone)")));
		Assert.True(Find("Animal(Clone)").GetComponent<Rigidbody>().useGravity);
		// The animal is unparented and sent through the wave again, which must still end with its
		// gravity on.
		Find("Animal(Clone)").transform.parent = null;
		Run("enter Wave Animal(Clone)", "leave Wave Animal(Clone)");
		Assert.True(Find("Animal(Clone)").GetComponent<Rigidbody>().useGravity);
		Assert.Empty(Host.Errors);

		// After embarking, the multiplier is X 4 at seven seconds. The box touching the wave drops
		// it to X 1, and it climbs back to X 3 over four more seconds.
		Run("click \"Button - Embark\"", "wait 7");
		Assert.Equal("X 4", Text("Multiplier Label"));
		Run("enter Wave Box(Clone)");
		Assert.Equal("X 1", Text("Multiplier Label"));
		Run("wait 4");
		Assert.Equal("X 3", Text("Multiplier Label"));
		// The same box then leaving the boat and the screen still costs 5 points but leaves the
		// multiplier at X 3, because that box has already broken it once.
		Run("leave \"Inside Boat\" Box(Clone)", "leave InsideScreen(Clone) Box(Clone)");
		Assert.Equal("X 3", Text("Multiplier Label"));
		Assert.Equal("-5", Text("Label - Lose Points(Clone)"));
	}

	[Fact]
	public void FinishingUnloadsForPointsRingsTheBellsAndSavesTheBest()
	{
		Sail();
		// Sixteen seconds after embarking with everything aboard, level 2 is finished.
		Run("wait 16");
		Assert.Equal(GameManager.StateName.InGameSuccess, State);
		// Gain labels are searched including inactive children. Each of the four cargo unloads for
		// +10.
		UILabel[] gains = GameManager.getInstance().IngamePanel.GetComponentsInChildren<UILabel>(true).Where(l => l.name == "Label - Gain Points(Clone)").ToArray();
		Assert.Equal(new[] { "+10", "+10", "+10", "+10" }, gains.Select(l => l.text));
		Assert.Contains("PERFECT SCORE!", Text("Final Score"));
		Run("wait 3");
		// Three seconds later four plays of the bell sound and one big bell have run, alongside a
		// saved count of 5 bells.
		Assert.Equal(4, Play.Count("play Bell at"));
		Assert.Equal(1, Play.Count("play Big_Bell"));
		// The review prompt is shown once.
		Assert.Equal(1, Play.Count("Review prompt"));
		// The score and bells are saved for level 2, and level 3 is unlocked both in the prefs and
		// on its button, which is index 2 in the list.
		Assert.True(P31Prefs.getInt("Level02_Score") > 0);
		Assert.Equal(5, P31Prefs.getInt("Level02_Bells"));
		Assert.False(P31Prefs.getBool("Level03_Locked"));
		Assert.False(GUILevelButtonLoader.getInstance().GetLevelButtons()[2].GetComponent<GUILevelButton>().GetLocked());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BellsCountThresholdsOfTheMaxScoreAndOnlyABetterScoreIsSaved()
	{
		Sail();
		// Losing a box three seconds in still lets the level finish, but not with a perfect score,
		// so the final text points to the next bell.
		Run("wait 3", "leave \"Inside Boat\" Box(Clone)", "leave InsideScreen(Clone) Box(Clone)", "wait 14");
		Assert.Equal(GameManager.StateName.InGameSuccess, State);
		Assert.Contains("TO NEXT BELL", Text("Final Score"));
		// The bell count depends on the score reached, so only its range is checked, along with
		// one bell sound per saved bell.
		int bells = P31Prefs.getInt("Level02_Bells");
		Assert.InRange(bells, 1, 4);
		Run("wait 3");
		Assert.Equal(bells, Play.Count("play Bell at"));

		// The second run starts from a saved score of 1000 and 1 bell, placed before the unlock
		// entry that Level appends. Finishing with a lower score leaves both values unchanged.
		Level(2, "Level02_Score\t1000", "Level02_Bells\t1");
		LoadManifest();
		Run("click \"Button - Embark\"", "wait 16");
		Assert.Equal(GameManager.StateName.InGameSuccess, State);
		Assert.Equal(1000, P31Prefs.getInt("Level02_Score"));
		Assert.Equal(1, P31Prefs.getInt("Level02_Bells"));
	}

	[Fact]
	public void RetryFromTheFailurePanelReloadsTheLevel()
	{
		Sail();
		// Two boxes leave the screen to fail the level, and then Retry is tapped.
		Run("leave InsideScreen(Clone) Box(Clone)", "wait 0.1", "leave InsideScreen(Clone) Box(Clone)", "wait 1", "click \"Button - Retry\"", "wait 2");
		// Retry rebuilds level 2 from scratch: both boxes are back on the manifest, no cargo is
		// spawned, the voyage has not started and time runs at normal speed.
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal("X 2", Shown(Manifest("Box")));
		Assert.Null(Find("Animal(Clone)"));
		Assert.False(GameManager.getInstance().HasStarted());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseAndResumeByButtonEscapeAndTheBackground()
	{
		Level(2);
		// Pausing on the manifest stops time, switches the button icon to the play sprite and
		// hides the manifest grid.
		Run("click \"Button - Pause\"", "wait 1");
		Assert.Equal(GameManager.StateName.ManifestPause, State);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Pause_Play_Icon", Find("Button - Pause").GetComponentInChildren<UISprite>().spriteName);
		Assert.False(Active("Manifest Grid"));
		Run("click \"Button - Pause\"", "wait 1");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("Manifest Grid"));
		// Escape toggles the pause in the same way as the button.
		Run("key Escape", "wait 1");
		Assert.Equal(GameManager.StateName.ManifestPause, State);
		// Going to the background while paused keeps the game paused. Back in the foreground, one
		// Escape resumes it.
		Run("key Escape", "wait 1", "background", "wait 1");
		Assert.Equal(GameManager.StateName.ManifestPause, State);
		Run("foreground", "key Escape", "wait 1");
		Assert.Equal(GameManager.StateName.Manifest, State);

		LoadManifest();
		// Pausing in game freezes the score, so the label reads the same after three seconds.
		Run("click \"Button - Embark\"", "wait 1", "click \"Button - Pause\"", "wait 1");
		Assert.Equal(GameManager.StateName.InGamePause, State);
		string score = Text("Score Label");
		Run("wait 3");
		Assert.Equal(score, Text("Score Label"));
		Run("click \"Button - Pause\"", "wait 1");
		Assert.Equal(GameManager.StateName.InGame, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RestartAndLeaveFromThePauseMenus()
	{
		Level(2);
		Load("Box");
		// Restart from the manifest pause puts back the box that was loaded, so the count reads X
		// 2 again.
		Run("click \"Button - Pause\"", "wait 1", "click \"Button - Restart\"", "wait 2");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal("X 2", Shown(Manifest("Box")));
		Assert.Equal(1f, Time.timeScale);

		LoadManifest();
		// Restart from the in-game pause also returns to a fresh manifest, with the voyage not
		// started.
		Run("click \"Button - Embark\"", "wait 2", "click \"Button - Pause\"", "wait 1", "click \"Button - Restart\"", "wait 2");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.False(GameManager.getInstance().HasStarted());
		Assert.Equal("X 2", Shown(Manifest("Box")));

		// Leaving through the pause menu destroys the level and switches back to the menu music.
		Run("click \"Button - Pause\"", "wait 1", "click \"Button - Pause Level Select\"", "wait 2");
		Assert.Equal(GameManager.StateName.LevelSelect, State);
		Assert.Null(Find("Boat(Clone)"));
		Assert.Equal("Menu_Music", AudioController.CurrentMusic);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Sails a level, waits its scroll speed plus five seconds and taps Next Level. For level 2,
	/// with a ScrollSpeed of 12, that is a wait of 17.
	/// </summary>
	static void FinishAndGoOn(int level)
	{
		Sail(level);
		Run("wait " + (GameManager.getInstance().ScrollSpeed + 5f), "click \"Button - Next Level\"", "wait 1");
	}

	[Fact]
	public void NextLevelGoesOnThroughCutscenesToCongratsAndCredits()
	{
		// Level 2 leads straight to level 3's manifest.
		FinishAndGoOn(2);
		Run("wait 1");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal(1, Host.Output.Count(l => l == "Checkpoint: Level 03 - Started"));

		// Level 4 leads to the second cutscene, which hands over to level 5 after four seconds.
		FinishAndGoOn(4);
		Assert.Equal(GameManager.StateName.Cutscene2, State);
		Run("wait 4");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal(1, Host.Output.Count(l => l == "Checkpoint: Level 05 - Started"));

		// Level 30 is opened from the second page. Next Level there opens the congrats panel,
		// whose credits button leads to the credits.
		FinishAndGoOn(30);
		Assert.Equal(GameManager.StateName.Congrats, State);
		Assert.True(Active("Congrats Panel"));
		Run("click \"Button - Congrats Credits\"", "wait 1");
		Assert.Equal(GameManager.StateName.Credits, State);
		Assert.True(Active("Credits Panel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelOneShowsTheTutorialPagesThenTheManifest()
	{
		// Level 1 opens on the first tutorial page with time stopped.
		Level(1);
		Assert.Equal(GameManager.StateName.Tutorial1, State);
		Assert.Equal(0f, Time.timeScale);
		// Next moves to page 2, sliding the pages to x -1920, and Previous moves back again.
		Run("click \"Button - Tutorial Next\" 1", "wait 0.5");
		Assert.Equal(GameManager.StateName.Tutorial2, State);
		Assert.Equal(-1920f, Find("Tutorial Pages").transform.localPosition.x, 1);
		Run("click \"Button - Tutorial Previous\" 1", "wait 0.5");
		Assert.Equal(GameManager.StateName.Tutorial1, State);
		// Three Next taps reach the fourth page, and Done leaves the tutorial for the manifest
		// with time running and the pause button shown.
		Run("click \"Button - Tutorial Next\" 1", "wait 0.5", "click \"Button - Tutorial Next\" 2", "wait 0.5", "click \"Button - Tutorial Next\" 3", "wait 0.5");
		Assert.Equal(GameManager.StateName.Tutorial4, State);
		Run("click \"Button - Tutorial Done\"", "wait 0.5");
		Assert.Equal(GameManager.StateName.Manifest, State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!Active("Tutorial Panel") && Active("Button - Pause"));
	}

	[Fact]
	public void CutscenesPlayForTheTierAtTheirSpeedThenOpenTheLevel()
	{
		// Start is called directly so that the SD tier can be saved. Level 1 needs no score on an
		// earlier level to be opened.
		Start("Loader_Scene", "Texture_Resolution\tSD", "Level_Initialized\t1");
		Run("wait 1", "click \"Button - Play\"", "wait 1", "click \"Button - Level(Clone)\" 1", "wait 0.7");
		Assert.Equal(GameManager.StateName.Cutscene1, State);
		// There is no main camera while the cutscene plays.
		Assert.Null(Camera.main);
		GameObject cutscene = Find("Cutscene_1(Clone)");
		// The cutscene's animation runs at speed 2.
		Assert.Equal(2f, cutscene.GetComponent<Animation>()["Cutscene_1"].speed);
		// After two seconds the cutscene has played both sounds and been destroyed. The main
		// camera is back, the babble has stopped, and level 1 has started.
		Run("wait 2");
		Assert.Equal(1, Play.Count("play Babble_01"));
		Assert.Equal(1, Play.Count("play Aha"));
		Assert.Null(Find("Cutscene_1(Clone)"));
		Assert.NotNull(Camera.main);
		Assert.Equal(1, Play.Count("stop Babble_01"));
		Assert.Equal(1, Host.Output.Count(l => l == "Checkpoint: Level 01 - Started"));
		Assert.Empty(Host.Errors);
	}
}
