/*
 * Checks the menus from a fresh start: the loader scene and the texture tier it picks, moving
 * between panels by button and Escape, quitting, level select paging with its locks and bells,
 * progress reset, and sound options. Each test begins with Play.Start, given prefs where a saved
 * state matters, then drives the game with typed commands and reads state, panels, prefs and the
 * output log. Tests that change the screen resolution put it back to 1024 by 768 in a finally
 * block. One test calls a private static event through reflection, and another replaces the
 * Main_Menu setup to switch on reset flags.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Jobs 1 to 5, 16 and 17: start, texture tiers, menus, quitting, level select, sound options, labels.</summary>
public class MenuTests
{
	[Fact]
	public void StartLoadsTheMainMenuWithMusicAndClearsTheFade()
	{
		// With no saved prefs at 1024 by 768, the loader settles on the 50 percent tier and moves
		// on to the main menu.
		Start();
		Run("wait 1");
		Assert.Equal("Main_Menu", Host.LoadedLevel);
		Assert.Equal("50", GUITextureLoader.getInstance().GetTextureSizePecentage());
		Assert.Equal(GameManager.StateName.MainMenu, State);
		Assert.True(Active("Main Menu Panel") && !Active("Options Panel") && !Active("Level Select Panel"));
		// Thirty level buttons are built, which the paging test shows split over two pages.
		Assert.Equal(30, GUILevelButtonLoader.getInstance().GetLevelButtons().Count);
		Assert.Equal("Menu_Music", AudioController.CurrentMusic);
		Assert.Equal(1, Count("play Title_Waves"));
		// The fade has been removed by the time the menu is up.
		Assert.Null(Find("Fade Out"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TextureTierIsTheHardCodedOrSavedChoiceElseByScreenHeight()
	{
		// A saved choice written in lower case still selects the SHD atlas and font, at 100
		// percent.
		Start("Loader_Scene", "Texture_Resolution\tshd");
		Run("wait 1");
		Assert.Equal("100", GUITextureLoader.getInstance().GetTextureSizePecentage());
		Assert.Equal("Atlas_SHD", GUITextureLoader.getInstance().ReferenceAtlases[0].replacement.name);
		Assert.Equal("Font_SHD", GUITextureLoader.getInstance().ReferenceFonts[0].replacement.name);
		try
		{
			// With no saved choice, a screen 400 pixels tall gives 25 percent.
			Screen.SetResolution(1024, 400, true);
			Start();
			Run("wait 1");
			Assert.Equal("25", GUITextureLoader.getInstance().GetTextureSizePecentage());
			Screen.SetResolution(1600, 1200, true);
			// An unrecognised saved value falls back to screen height, so 1200 pixels gives 100
			// percent.
			Start("Loader_Scene", "Texture_Resolution\tunknown");
			Run("wait 1");
			Assert.Equal("100", GUITextureLoader.getInstance().GetTextureSizePecentage());
		}
		finally
		{
			// The default size is restored so that later tests get their usual tier.
			Screen.SetResolution(1024, 768, true);
		}
	}

	[Fact]
	public void TierButtonSavesTheChoiceAndReloadsWithOneLoader()
	{
		Start();
		// The SD button saves its choice and reloads the main menu at 25 percent. After the reload
		// there is only one texture loader, not a second copy.
		Run("wait 1", "click \"Button - SD\"", "wait 1");
		Assert.Equal("SD", PlayerPrefs.GetString("Texture_Resolution"));
		Assert.Equal("Main_Menu", Host.LoadedLevel);
		Assert.Equal("25", GUITextureLoader.getInstance().GetTextureSizePecentage());
		Assert.Null(Find("_GUITextureLoader(Clone)", 2));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MenusGoForwardAndBackByButtonsAndEscape()
	{
		Start();
		Run("wait 1", "click \"Button - Options\"", "wait 1");
		Assert.Equal(GameManager.StateName.Options, State);
		Assert.True(Active("Options Panel") && !Active("Main Menu Panel"));
		Run("click \"Button - Options Back\"", "wait 1", "click \"Button - Credits\"", "wait 1");
		Assert.Equal(GameManager.StateName.Credits, State);
		Assert.True(Active("Credits Panel"));
		Run("key Escape", "wait 1", "click \"Button - Play\"", "wait 1");
		Assert.Equal(GameManager.StateName.LevelSelect, State);
		Assert.True(Active("Level Select Panel") && !Active("Main Menu Panel"));
		Run("click \"Button - Level Select Back\"", "wait 1");
		Assert.Equal(GameManager.StateName.MainMenu, State);
		Assert.True(Active("Main Menu Panel") && !Active("Level Select Panel") && !Active("Credits Panel"));
	}

	[Fact]
	public void StateMachineDropsRequestsInFlightAndRefusesUnlinkedStates()
	{
		Start();
		// The Credits tap comes while the move to Options is still under way, so it is dropped and
		// Options stays.
		Run("wait 1", "click \"Button - Options\"", "click \"Button - Credits\"", "wait 1");
		Assert.Equal(GameManager.StateName.Options, State);
		Assert.False(Active("Credits Panel"));
		// Asking for InGame from Options is refused with a logged message, and the menu still
		// works afterwards.
		GameManager.getInstance().changeState(GameManager.StateName.InGame, Find("Game Manager"));
		Assert.Equal(1, Count("(Options) does not have a valid transition to: InGame"));
		Run("wait 1", "click \"Button - Options Back\"", "wait 1");
		Assert.Equal(GameManager.StateName.MainMenu, State);
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksBeforeQuittingAndExitQuits()
	{
		Start();
		// Escape on the main menu raises an exit alert. No keeps the game running, and Yes
		// requests a quit.
		Run("wait 1", "key Escape", "wait 0.1");
		Assert.Equal(1, Count("Alert: Exit game"));
		Run("answer No", "wait 0.1");
		Assert.False(Host.QuitRequested);
		Run("key Escape", "wait 0.1", "answer Yes");
		Assert.True(Host.QuitRequested);
		Start();
		// The Exit button sets the quit request with no answer needed.
		Run("wait 1", "click \"Button - Exit\"");
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// Level numbers are 1-based, while the button list is 0-based.
	/// </summary>
	static GUILevelButton LevelButton(int n) { return GUILevelButtonLoader.getInstance().GetLevelButtons()[n - 1].GetComponent<GUILevelButton>(); }

	[Fact]
	public void LevelButtonsPageAndShowLocksAndSavedBells()
	{
		// Level 1 is saved with 50 points and three bells, so level 2 is open and level 3 is
		// locked.
		Start("Loader_Scene", "Level_Initialized\t1", "Level01_Score\t50", "Level01_Bells\t3");
		Run("wait 1", "click \"Button - Play\"", "wait 1");
		Assert.True(!Active("Button - Page Left") && Active("Button - Page Right"));
		Assert.Equal(3, LevelButton(1).GetNumberOfBells());
		// Bell sprites are shown up to the saved count: the third is on and the fourth is off.
		Assert.True(LevelButton(1).transform.Find("Gold Bell 3").gameObject.activeSelf);
		Assert.False(LevelButton(1).transform.Find("Gold Bell 4").gameObject.activeSelf);
		Assert.False(LevelButton(2).GetLocked());
		Assert.True(LevelButton(3).GetLocked() && LevelButton(3).transform.Find("Locked").gameObject.activeSelf);
		Assert.Equal(2, GUILevelButtonLoader.getInstance().GetNumberOfPages());

		// Tapping locked level 3 leaves the menu on level select.
		Run("click \"Button - Level(Clone)\" 3", "wait 1");
		Assert.Equal(GameManager.StateName.LevelSelect, State);
		// Two quick Page Right taps end on page 2, the last page. The strip is slid to x -1920 and
		// only the left arrow shows.
		Run("click \"Button - Page Right\"", "click \"Button - Page Right\"", "wait 1");
		Assert.Equal(2, GUILevelButtonLoader.getInstance().GetCurrentPage());
		Assert.Equal(-1920f, Find("Level Strip").transform.localPosition.x, 1);
		Assert.True(Active("Button - Page Left") && !Active("Button - Page Right"));
		Run("click \"Button - Page Left\"", "wait 1");
		Assert.Equal(1, GUILevelButtonLoader.getInstance().GetCurrentPage());
		Assert.Equal(0f, Find("Level Strip").transform.localPosition.x, 1);
		// Leaving and reopening level select starts again on page 1.
		Run("click \"Button - Level Select Back\"", "wait 1", "click \"Button - Play\"", "wait 1");
		Assert.True(!Active("Button - Page Left") && Active("Button - Page Right"));

		// A change from iCloud re-reads the saves: level 3 scored, so level 4 opens.
		PlayerPrefs.SetInt("Level03_Score", 40);
		// Both values are written before the handler below runs. The handler is a non-public
		// static delegate field, so it is fetched by reflection and called with an empty list.
		PlayerPrefs.SetInt("Level03_Bells", 2);
		((Action<ArrayList>)typeof(iCloudManager).GetField("keyValueStoreDidChangeEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))(new ArrayList());
		// The buttons now show level 3's score and bells, which unlocks level 4 but not level 5.
		Assert.Equal(40, LevelButton(3).GetScore());
		Assert.Equal(2, LevelButton(3).GetNumberOfBells());
		Assert.False(LevelButton(4).GetLocked());
		Assert.True(LevelButton(5).GetLocked());
	}

	[Fact]
	public void ResetProgressLocksAgainAndUnlockAllOpensEveryLevel()
	{
		// Unlock All has opened every level, up to 30.
		MenuUnlocked();
		Assert.False(P31Prefs.getBool("Level30_Locked"));
		Assert.False(LevelButton(30).GetLocked());
		// Answering No to the reset leaves progress untouched. Yes locks level 30 again while
		// level 1 stays open, and the game does not quit.
		Run("click \"Button - Options\"", "wait 1", "click \"Button - Reset Progress\"", "answer No");
		Assert.False(P31Prefs.getBool("Level30_Locked"));
		Run("click \"Button - Reset Progress\"", "answer Yes");
		Assert.True(P31Prefs.getBool("Level30_Locked") && LevelButton(30).GetLocked());
		Assert.False(LevelButton(1).GetLocked());
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void ResetOnLoadClearsSavesOncePerVersion()
	{
		Start("Loader_Scene", "Level_Initialized\t1", "Level01_Score\t50", "Level01_Bells\t3");
		// The Main_Menu setup is replaced so that the level button loader resets saves on load,
		// but only on the first load of a new version. The wait then lets the loader scene move on
		// to it.
		Host.RegisterScene("Main_Menu", () =>
		{
			Scenes.Game(false);
			GUILevelButtonLoader loader = (GUILevelButtonLoader)UnityEngine.Object.FindObjectOfType(typeof(GUILevelButtonLoader));
			loader.ResetOnLoad = true;
			loader.OnlyResetOnFirstLoadOfNewVersion = true;
		});
		Run("wait 1");
		// The first load clears level 1's score and records the version flag. A score set
		// afterwards survives the next load because the flag is already set.
		Assert.Equal(0, P31Prefs.getInt("Level01_Score"));
		Assert.True(P31Prefs.getBool("ResetOnNewVersion_0.01"));
		P31Prefs.setInt("Level01_Score", 50);
		Host.LoadScene("Main_Menu");
		Assert.Equal(50, P31Prefs.getInt("Level01_Score"));
	}

	[Fact]
	public void SoundOptionsSetAndMuteEachCategoryAndAreKept()
	{
		Start();
		Run("wait 1", "click \"Button - Play\"", "wait 1", "click \"Button - Level Select Back\"", "wait 1");
		Assert.Equal(1, Count("play Button_Press"));
		// Moving the music slider sets the category volume and saves it.
		Run("click \"Button - Options\"", "wait 1", "slide \"Slider - Music\" 0.3");
		Assert.Equal(0.3f, AudioController.GetCategoryVolume("Music"), 3);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Audio_Music_Volume"), 3);
		// Muting forces the volume to 0 and turns the icon red, while slider moves are still
		// saved.
		Run("click \"Button - Mute Music\"", "slide \"Slider - Music\" 0.6");
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(Color.red, Find("Button - Mute Music").transform.Find("Icon").GetComponent<UISprite>().color);
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("Audio_Music_Volume"), 3);

		// The saved mute is read again on the next load, before the options are opened.
		Host.LoadScene("Main_Menu");
		Run("wait 0.1");
		// The mute is kept across the reload. Unmuting then restores the saved 0.6, turns the icon
		// white and moves the slider to match.
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
		Run("click \"Button - Options\"", "wait 1", "click \"Button - Mute Music\"");
		Assert.Equal(0.6f, AudioController.GetCategoryVolume("Music"), 3);
		Assert.Equal(Color.white, Find("Button - Mute Music").transform.Find("Icon").GetComponent<UISprite>().color);
		Assert.Equal(0.6f, Get<UISlider>("Slider - Music").sliderValue, 3);
	}

	[Fact]
	public void LabelsShowTheTextForTheirKey()
	{
		Start();
		Run("wait 1");
		Assert.Equal("ALL ABOARD", Text("Title"));
		Assert.Equal("PLAY", Find("Button - Play").GetComponentInChildren<UILabel>().text);
	}
}
