/*
 * Drives the language picker and the main menu by clicking and hovering named objects, then checks
 * scene names, saved PlayerPrefs values, renderer visibility, positions and the engine's played
 * and errors logs. Each test starts a fresh game on an empty preference store. Restart begins a
 * second run on that same store, so a test can check what the first run saved and which scene the
 * next run opens. Waits are placed on both sides of each delay (the locked toggle, the intro
 * delay, the early Continue clicks), so both the before and after states are checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LanguageMenuTests : Play
{
	/// <summary>
	/// Positions are compared as Vector3 strings with two decimals, such as "(0.00, 2.00, 0.00)".
	/// </summary>
	static string At(string name) { return Find(name).transform.position.ToString(); }

	/// <summary>
	/// Keeps only the movie entries of the played log, so animations and sounds played meanwhile
	/// don't affect the intro asserts.
	/// </summary>
	static string[] Movies() { return Engine.played.Where(p => p.StartsWith("movie ")).ToArray(); }

	/// <summary>
	/// The no-argument overload reads the loaded scene name; the base class's Level with arguments
	/// saves preferences and loads a scene.
	/// </summary>
	static string Level() { return Application.loadedLevelName; }

	[Fact]
	public void ChoosingEnglishWithSaveOnSkipsThePickerOnTheNextRun()
	{
		// The save toggle shows both signs before a language is picked; after Restart the English
		// menu opens at once, with "eng" and "True" stored.
		Game.Click("save_eng");
		Assert.True(Visible("sign") && Visible("sign2"));
		Game.Click("eng");
		Assert.Equal("MainMenu_mobile_eng", Level());
		Restart();
		Assert.Equal("MainMenu_mobile_eng", Level());
		Assert.Equal("eng", PlayerPrefs.GetString("language"));
		Assert.Equal("True", PlayerPrefs.GetString("saveLanguageOption"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SaveToggleIsLockedForItsDelayAndOptionFalseKeepsThePicker()
	{
		// The first click sets the option. A second click 0.5 s later leaves it true, so the
		// toggle ignores it. At 0.9 s a third click clears it and hides both signs.
		Game.Click("save_rus");
		Game.Wait(0.5f);
		Game.Click("save_rus");
		Assert.True(Script<selectLanguageSceneCtrl>("SceneController").saveLanguageOptionNew);
		Game.Wait(0.4f);
		Game.Click("save_rus");
		Assert.False(Visible("sign") || Visible("sign2"));
		// Russian with the option off loads the Russian menu, but the next run opens
		// SelectLanguage again, while "rus" and "False" are still stored.
		Game.Click("rus");
		Assert.Equal("MainMenu_mobile", Level());
		Restart();
		Assert.Equal("SelectLanguage", Level());
		Assert.Equal("rus", PlayerPrefs.GetString("language"));
		Assert.Equal("False", PlayerPrefs.GetString("saveLanguageOption"));
		Assert.False(Visible("sign"));
		// With the option False the signs follow the toggle again.
		Game.Click("save_eng");
		Assert.True(Visible("sign") && Visible("sign2"));
	}

	[Fact]
	public void StartAtLevelOnePlaysTheEnglishIntroOnceAndLoadsTheLevel()
	{
		Game.Click("eng");
		Game.Click("F_StartGame");
		Assert.False(Visible("menu_bg") || Visible("F_StartGame") || Visible("F_NewGame") || Visible("F_Exit") || Visible("F_HowToPlay") || Visible("menu_line"));
		Assert.True(Visible("loading_text"));
		// At 0.9 s after Start nothing has played and the menu scene is still loaded; by 1.1 s the
		// English intro has played once and level one is loaded.
		Game.Wait(0.9f);
		Assert.Empty(Movies());
		Assert.Equal("MainMenu_mobile_eng", Level());
		Game.Wait(0.2f);
		Assert.Equal(new[] { "movie intro_mobile_eng.mp4" }, Movies());
		Assert.Equal("Micro1_mobile_eng", Level());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MenuReadsSavedValuesWithDefaultsForMissingKeys()
	{
		// On an empty store the menu reads eng, level 1, sound on and zero kills, and leaves the
		// camera's listener enabled.
		Game.Load("MainMenu_mobile");
		var m = Script<mainMenuSceneController>("sceneController");
		Assert.Equal("eng", m.language);
		Assert.Equal(1, m.lastLevelPlayed);
		Assert.True(m.sound_on_off);
		Assert.Equal(0, m.destroyed_microbes_totally);
		Assert.True(Find("Main Camera").GetComponent<AudioListener>().enabled);

		// A lower-case "false" still reads as sound off and disables the listener.
		PlayerPrefs.SetString("sound_on_off", "false");
		PlayerPrefs.SetInt("destroyed_microbes_totally", 42);
		Level("MainMenu_mobile", 3, "rus");
		m = Script<mainMenuSceneController>("sceneController");
		Assert.Equal("rus", m.language);
		Assert.Equal(3, m.lastLevelPlayed);
		Assert.False(m.sound_on_off);
		Assert.Equal(42, m.destroyed_microbes_totally);
		Assert.False(Find("Main Camera").GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void ContinueIgnoresEarlyClicksThenStartsTheRussianLevel()
	{
		Level("MainMenu_mobile", 3, "rus");
		Game.Click("F_StartGame");
		Assert.True(Visible("F_NewGame") && Visible("F_ContinueGame"));
		Assert.False(Visible("F_StartGame") || Visible("F_HowToPlay") || Visible("loading_text"));
		// With a saved level above 1, Start opens New Game and Continue. Continue clicks at about
		// 0 s and 0.4 s do nothing. The click at about 0.7 s shows the loading text, and 1.1 s
		// later the Russian intro has played and the Russian level is loaded.
		Game.Click("F_ContinueGame");
		Game.Wait(0.4f);
		Game.Click("F_ContinueGame");
		Assert.False(Visible("loading_text"));
		Game.Wait(0.3f);
		Game.Click("F_ContinueGame");
		Assert.True(Visible("loading_text"));
		Assert.False(Visible("F_NewGame") || Visible("F_ContinueGame"));
		Game.Wait(1.1f);
		Assert.Equal(new[] { "movie intro_mobile.mp4" }, Movies());
		Assert.Equal("Micro1_mobile", Level());
	}

	[Fact]
	public void NewGameSavesAFreshStartThenStartsTheGame()
	{
		PlayerPrefs.SetString("sound_on_off", "false");
		PlayerPrefs.SetInt("destroyed_microbes_totally", 9);
		Level("MainMenu_mobile_eng", 4, "eng");
		Game.Click("F_StartGame");
		Game.Click("F_NewGame");
		Assert.True(Visible("loading_text"));
		Game.Wait(1.1f);
		Assert.Equal("Micro1_mobile_eng", Level());
		// The next run reads level 1, "true" and 0 kills, so New Game overwrote the saved 4,
		// "false" and 9.
		Restart();
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevelPlayed"));
		Assert.Equal("true", PlayerPrefs.GetString("sound_on_off"));
		Assert.Equal(0, PlayerPrefs.GetInt("destroyed_microbes_totally"));
	}

	[Fact]
	public void HoverMarkersFollowTheButtonAndRestOnLeaveOrClick()
	{
		Game.Load("MainMenu_mobile_eng");
		// Where the glow and the two signs rest when no button is hovered.
		string[] rest = { "(6.63, -8.35, -0.69)", "(20.54, -8.64, -0.15)", "(25.21, -8.64, -0.15)" };
		string[] names = { "main_menu_selection_glow", "main_menu_selection_sign", "main_menu_selection_sign2" };
		Game.Hover("F_StartGame");
		// The signs sit at the left and right edges of the button's collider.
		Assert.Equal(new[] { "(0.00, 2.00, 0.00)", "(-0.50, 2.00, 0.00)", "(0.50, 2.00, 0.00)" }, names.Select(At));
		Game.Leave("F_StartGame");
		Assert.Equal(rest, names.Select(At));
		Game.Hover("F_Exit");
		// Hovering another button moves the glow to that button's position, here y = -1.
		Assert.Equal("(0.00, -1.00, 0.00)", At(names[0]));
		Game.Click("F_HowToPlay");
		Assert.Equal(rest, names.Select(At));
		// The how-to-play exit button gets no markers.
		Game.Hover("F_HowToPlayExit");
		Assert.Equal(rest, names.Select(At));
	}

	[Fact]
	public void HowToPlayPageWithPinnedExitButtonThenExitQuits()
	{
		Game.Load("MainMenu_mobile_eng");
		Game.Click("F_HowToPlay");
		Assert.True(Visible("how_to_play_page") && Visible("F_HowToPlayExit"));
		Assert.False(Visible("menu_bg") || Visible("F_StartGame") || Visible("F_Exit") || Visible("F_HowToPlay") || Visible("menu_line"));
		// Screen's top-right corner projected onto the menu plane, less (0.8, 0.65).
		Assert.Equal("(9.46, 5.12, 0.00)", At("F_HowToPlayExit"));
		// The new resolution moves the pinned button's x from 9.46 to 6.90 while y stays 5.12; one
		// frame is enough for the button to follow.
		Screen.SetResolution(1024, 768, true);
		Game.Wait(Game.Step);
		Assert.Equal("(6.90, 5.12, 0.00)", At("F_HowToPlayExit"));
		Game.Click("F_HowToPlayExit");
		Assert.False(Visible("how_to_play_page") || Visible("F_HowToPlayExit"));
		Assert.True(Visible("menu_bg") && Visible("F_StartGame") && Visible("F_Exit") && Visible("F_HowToPlay") && Visible("menu_line"));
		// Closing the page brings the menu back without quitting; the Exit click then sets the
		// quit flag.
		Assert.False(Engine.quit);
		Game.Click("F_Exit");
		Assert.True(Engine.quit);
	}
}
