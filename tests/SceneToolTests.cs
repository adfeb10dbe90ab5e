/*
 * Exercises helper components on their own scenes: screen-size scaling in the menu, the touch
 * finger marker, the camera follow and rain scrolling, the level editor's level list and wave
 * point controls, the cutscene preview, and the GUI block helpers. The first test generates a
 * level inside the menu, builds a SetSize object by hand, and switches the screen resolution
 * briefly before restoring it in a finally block. The editor tests drive the GUI with gui
 * commands, and one of them reads GUI.Drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 20 to 23 and 25: the screen helpers, the level loader and editor, the cutscene preview, GUI blocks.</summary>
public class SceneToolTests
{
	[Fact]
	public void ScreenHelpersSizeAndPlaceTheScene()
	{
		Start();
		Run("wait 1");
		// At the default 1024 by 768, the adjusted sizes match the screen.
		Assert.Equal(1024f, Utilities.GetAdjustedScreenWidth());
		Assert.Equal(768f, Utilities.GetAdjustedScreenHeight());
		// The sprite width is 512 times 16 over 768, about 10.667.
		Assert.Equal(512f * 16f / 768f, Get<exSprite>("Sun Top").width, 3);
		// The fade's x scale is 2 times 1024/768 times 8, about 21.33, with 16 for y.
		Assert.Equal(new Vector3(2f * 1024f / 768f * 8f, 16f, 100f), GameManager.getInstance().FadeOut.transform.localScale);
		Assert.Equal(UISprite.Type.Tiled, Get<UISprite>("Background Tile").type);
		Assert.NotNull(Find("Button - Exit"));
		// The menu wave moves within half a second.
		Vector3 wave = Find("Main Menu Wave 1").transform.localPosition;
		Run("wait 0.5");
		Assert.NotEqual(wave, Find("Main Menu Wave 1").transform.localPosition);
		Run("click \"Button - Play\"", "wait 1");
		Assert.Equal(1f, Get<Camera>("Level Select Viewport").orthographicSize, 3);

		// The finger marker follows the drag to the screen point and is removed after release.
		Run("touch 100 120", "wait 0.5", "drag 300 200", "wait 0.1");
		Assert.Equal(new Vector3(300f, 200f, 0f), Find("Touch Finger").transform.localPosition);
		Run("release", "wait 1");
		Assert.Null(Find("Touch Finger"));

		// Level 4 is generated over the menu so that its rain scroll and the following camera can
		// be checked.
		LevelGenerator.getInstance().GenerateLevel((TextAsset)Resources.Load("Levels/Level04", typeof(TextAsset)));
		Find("Main Camera").GetComponent<CameraFollow>().targetHeightOffset = 5f;
		Run("wait 1");
		Assert.True(Find("Rain").GetComponent<Renderer>().material.mainTextureOffset.y < -0.5f);
		Assert.True(Camera.main.transform.position.y > 1f);

		// The object is built inactive so that SetSize is added and ScalePosition set before it
		// first activates. Its x of 3 is then scaled by twice the orthographic size over 768.
		GameObject sized = new GameObject("Sized");
		sized.SetActive(false);
		sized.transform.localPosition = new Vector3(3f, 3f, 0f);
		for (int i = 0; i < 2; i++) new GameObject("Part").AddComponent<BoxCollider>().transform.parent = sized.transform;
		sized.AddComponent<SetSize>().ScalePosition = true;
		sized.SetActive(true);
		Assert.Equal(3f * 2f * Camera.main.orthographicSize / 768f, sized.transform.localPosition.x, 4);

		try
		{
			// At 1136 by 640 the background is scaled to 4 across.
			Screen.SetResolution(1136, 640, true);
			Start();
			Run("wait 1");
			Assert.Equal(4f, Find("Background Panel").transform.Find("Background").localScale.x);
		}
		finally
		{
			Screen.SetResolution(1024, 768, true);
		}
	}

	[Fact]
	public void LevelLoaderBuildsTheLevelPickedFromItsList()
	{
		// The editor lists the levels up to Level30.
		Start("Level_Editor");
		Run("wait 0.2");
		Assert.Contains("Level30", GUI.Drawn);
		// Picking Level03 builds it, with its squid, and hides the list.
		Run("gui Level03", "wait 0.1");
		Assert.True(Active("Boat(Clone)") && Active("Squid(Clone)"));
		Assert.DoesNotContain("Level03", GUI.Drawn);
		// Reopening the list and picking Level02 replaces the level, leaving one boat and no
		// squid.
		Run("gui \"Toggle Levels\"", "wait 0.1", "gui Level02", "wait 0.1");
		Assert.Null(Find("Boat(Clone)", 2));
		Assert.Null(Find("Squid(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelEditorAddsRemovesTogglesAndDragsWavePoints()
	{
		Start("Level_Editor");
		Run("wait 0.2");
		WaveCreator wc = LevelGenerator.getInstance().GetComponent<WaveCreator>();
		IRageSpline spline = wc.GetIRageSpline();
		// The editor starts with eight points and the second control set shown.
		Assert.Equal(8, spline.GetPointCount());
		Assert.True(Active("ControlSet2") && !Active("ControlSet1"));

		// The + button adds a point 20 past the last, at 160, which is not editable while inner
		// point 4 is. The - button removes it again, leaving 140 as the end.
		Run("gui +", "wait 0.1");
		Assert.Equal(9, spline.GetPointCount());
		Assert.Equal(160f, wc.wavePoints[8].PointX);
		Assert.True(!wc.wavePoints[8].Editable && wc.wavePoints[4].Editable);
		Run("gui -", "wait 0.1");
		Assert.Equal(8, wc.wavePoints.Count);
		Assert.Equal(140f, wc.wavePoints[7].PointX);

		// Two > taps move the camera to x 40. Use then drops point 2 from the spline, and a second
		// tap puts it back.
		Run("gui >", "wait 0.1", "gui >", "wait 0.1");
		Assert.Equal(40f, Camera.main.transform.position.x);
		Run("gui Use", "wait 0.1");
		Assert.False(wc.wavePoints[2].UsePoint);
		Assert.Equal(7, spline.GetPointCount());
		Run("gui Use", "wait 0.1");
		Assert.Equal(8, spline.GetPointCount());

		// Dragging point 3 by 50 and 30 pixels moves it to the finger's world position.
		Vector3 at = Camera.main.WorldToScreenPoint(spline.GetPositionWorldSpace(3));
		Run("touch " + at.x + " " + at.y, "wait 0.1", "drag " + (at.x + 50f) + " " + (at.y + 30f), "wait 0.1", "release", "wait 0.1");
		Vector3 to = Camera.main.ScreenToWorldPoint(new Vector3(at.x + 50f, at.y + 30f, 0f));
		Assert.Equal(to.x, wc.wavePoints[3].PointX, 2);
		Assert.Equal(to.y, spline.GetPositionWorldSpace(3).y, 2);

		// With point controls toggled off, the same drag leaves the point where it was. Toggling
		// them on again shows the second control set.
		Run("gui \"Toggle Point Controls\"", "wait 0.1");
		Assert.False(Active("ControlSet2"));
		at = Camera.main.WorldToScreenPoint(spline.GetPositionWorldSpace(3));
		Run("touch " + at.x + " " + at.y, "wait 0.1", "drag " + (at.x + 50f) + " " + (at.y + 30f), "wait 0.1", "release", "wait 0.1");
		Assert.Equal(to.x, wc.wavePoints[3].PointX, 2);
		Run("gui \"Toggle Point Controls\"", "wait 0.1");
		Assert.True(Active("ControlSet2") && !Active("ControlSet1"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CutscenePreviewPlaysAtItsSpeed()
	{
		Start("Cutscene_Test");
		// The babble sound has played by 0.35 seconds, and the aha sound only after 0.85.
		Run("wait 0.35");
		Assert.Equal(1, Count("play Babble_01"));
		Assert.Equal(0, Count("play Aha"));
		Run("wait 0.5");
		Assert.Equal(1, Count("play Aha"));
	}

	[Fact]
	public void GuiBlocksRunTheirContents()
	{
		// Each block runs its body once, including with a null style.
		int ran = 0;
		GuiExtensions.Horizontal(() => ran++);
		GuiExtensions.Vertical(null, () => ran++);
		GuiExtensions.Vertical(new GUIStyle(), () => ran++);
		Assert.Equal(3, ran);
	}
}
