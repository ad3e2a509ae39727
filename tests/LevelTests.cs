/*
 * Plays a level scene and checks its controller, reached through Sc, together with the HUD boxes
 * logged in Engine.drawn, the pause menu and its how-to-play page, the sound toggle, losing on
 * health, the kill progress line, winning, the next wave and the end titles. Level saves
 * lastLevelPlayed and language before loading, and that is how tests choose the wave and the
 * language. Restart then reads back what a run saved. Helpers create robots from prefabs, fire the
 * centre blast, and place HUD lines just short of their triggers so tests don't wait for them to
 * slide there.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Play
{
	static GameObject Robot(float x, float y, string prefab = "microrobot")
	{
		// Prefabs load from Resources/Prefabs at z = 0.7; the default is the plain microrobot.
		return (GameObject)Object.Instantiate(Resources.Load("Prefabs/" + prefab), new Vector3(x, y, 0.7f), Quaternion.identity);
	}

	static Vector3 Pos(string name) { return Find(name).transform.position; }

	// Robots put beside the cell, then the centre's blast, which kills all of them.
	static void Blast(int robots)
	{
		// Robots are stacked at x = 3.5 from y = -1 in steps of 0.4 (five give -1, -0.6, -0.2,
		// 0.2, 0.6). The button is forced active so the click blasts without waiting for the
		// recharge. The 0.05 s wait lets the kills register.
		for (int i = 0; i < robots; i++) Robot(3.5f, i * 0.4f - 1);
		Script<cellCenter>("center").centerButtonIsActive = true;
		Game.Click("center");
		Game.Wait(0.05f);
	}

	/// <summary>
	/// Sets the world position directly, so a test can start a line just short of its trigger.
	/// </summary>
	static void LineAt(string name, float x, float y = 0) { Find(name).transform.position = new Vector3(x, y, 0); }

	static int Played(string what) { return Engine.played.Count(p => p == what); }

	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	static string Label() { return Text("Ui_on_off_sounds"); }

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	/// <summary>
	/// A button is usable when both its renderer and its collider are on.
	/// </summary>
	static bool Clickable(GameObject g) { return g.renderer.enabled && g.collider.enabled; }

	[Fact]
	public void LevelStartsWithDefaultsTheWaveSplashAndTheHud()
	{
		Game.Load(Eng);
		sceneController sc = Sc;
		// Packs language, saved level, sound flag, kill total and multiplier. On an empty store
		// this gives eng, 1, True, 0 and 2; the next test gets 3 at level 3.
		Assert.Equal("eng 1 True 0 2", sc.language + " " + sc.lastLevelPlayed + " " + sc.sound_on_off + " " + sc.destroyed_microbes_totally + " " + sc.m_line_minus_multiplier);
		Assert.Equal(1f, AudioListener.volume);
		// The background, the health bar 1280/8 wide and the progress bar 1280/2.85 wide.
		Assert.Equal(new[] { "Box x=85 y=6.3 w=984.6 h=30", "Box x=886.4 y=13.1 w=160 h=15", "Box x=239.3 y=13.1 w=449.1 h=15" },
			Engine.drawn.Where(d => d.StartsWith("Box")));
		// The wave number shown is the saved level, and the splash-in animation plays once on
		// load.
		Assert.Equal("1", Text("Ui_wawe_number"));
		Assert.True(Visible("Ui_wawe_number") && Visible("Ui_wawe_splash_image"));
		Assert.Equal(1, Played("animation Ui_wawe_splash:Ui_wawe_splash_in"));
		Assert.False(Visible("UI_danger_screen"));

		// Splash-out starts between 2.05 s and 2.15 s; the number and image are hidden between
		// 2.45 s and 2.55 s.
		Game.Wait(2.05f);
		Assert.Equal(0, Played("animation Ui_wawe_splash:Ui_wawe_splash_out"));
		Game.Wait(0.1f);
		Assert.Equal(1, Played("animation Ui_wawe_splash:Ui_wawe_splash_out"));
		Game.Wait(0.3f);
		Assert.True(Visible("Ui_wawe_number") && Visible("Ui_wawe_splash_image"));
		Game.Wait(0.1f);
		Assert.False(Visible("Ui_wawe_number") || Visible("Ui_wawe_splash_image"));

		// The danger screen shows while dangerScreen is set and dangerCount is above 0. Within 0.6
		// s of the count reaching 0, the screen and the flag are both cleared.
		sc.dangerScreen = true;
		sc.dangerCount = 1;
		Game.Wait(1f);
		Assert.True(Visible("UI_danger_screen"));
		sc.dangerCount = 0;
		Game.Wait(0.6f);
		Assert.False(sc.dangerScreen || Visible("UI_danger_screen"));
	}

	[Fact]
	public void SavedSettingsAreRead()
	{
		// A saved "False" gives volume 0.
		PlayerPrefs.SetString("sound_on_off", "False");
		PlayerPrefs.SetInt("destroyed_microbes_totally", 7);
		Level("Micro1_mobile", 3, "rus");
		sceneController sc = Sc;
		Assert.Equal("rus 3 False 7 3", sc.language + " " + sc.lastLevelPlayed + " " + sc.sound_on_off + " " + sc.destroyed_microbes_totally + " " + sc.m_line_minus_multiplier);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("3", Text("Ui_wawe_number"));
	}

	[Fact]
	public void PinnedLinesMarkersAndWaterAreKeptUp()
	{
		Level(Eng);
		// Where a screen point's ray meets the plane z = 0.
		Func<float, float, Vector3> at = (x, y) =>
		{
			Ray r = Camera.main.ScreenPointToRay(new Vector3(x, y, 0));
			return r.origin + r.direction * (-r.origin.z / r.direction.z);
		};
		// Corners are projected for a 1280 by 720 screen. The menu button sits 0.8 left of and
		// 0.65 below the top-right corner. The danger lines lie on the screen edges, the top one
		// 0.2 above it.
		Vector3 topRight = at(1280, 720), bottomLeft = at(0, 0);
		Vector3 menu = Pos("GuiMenu");
		Assert.Equal(topRight.x - 0.8f, menu.x, 3);
		Assert.Equal(topRight.y - 0.65f, menu.y, 3);
		Assert.Equal(menu + new Vector3(0, 0, -0.1f), Pos("Ui_menu_close_glow"));
		Assert.Equal(menu, Pos("gui_menu_close"));
		Assert.Equal(bottomLeft.x, Pos("danger_line_L").x, 3);
		Assert.Equal(topRight.x, Pos("danger_line_R").x, 3);
		Assert.Equal(topRight.y + 0.2f, Pos("danger_line_T").y, 3);
		Assert.Equal(bottomLeft.y, Pos("danger_line_B").y, 3);

		// Within 0.05 s of destroying both markers, the controller holds new copies, named
		// "(Clone)".
		Object.Destroy(Find("target_ui"));
		Object.Destroy(Find("target_ui_lock"));
		Game.Wait(0.05f);
		Assert.Equal("target_ui(Clone) target_ui_lock(Clone)", Sc.target_ui.name + " " + Sc.target_ui_lock.name);

		// height1 starts between 0.0003 and 0.0015; set to 0.0499, it is exactly 0.05 after 0.1 s.
		Wave water = Script<Wave>("cameraSnakeWaterPlane");
		Assert.InRange(water.height1, 0.0003f, 0.0015f);
		water.height1 = 0.0499f;
		Game.Wait(0.1f);
		Assert.Equal(0.05f, water.height1);
		// Replaced also once the game is over: the marker goes with the type 4 it was on.
		GameObject r = Robot(0, 3.9f, "microrobot_type4");
		Game.Wait(0.5f);
		// Hovering puts the marker on the robot. Setting h_index to 0 then loses the game, and by
		// 1.8 s the robot is destroyed and the new marker sits hidden at (22, 0, 0).
		Game.Hover(r.name);
		Sc.h_index = 0;
		Game.Wait(1.8f);
		Assert.True(r == null && Sc.gamePause);
		Assert.Empty(Engine.errors);
		Assert.Equal(new Vector3(22, 0, 0), Sc.target_ui.transform.position);
		Assert.False(Sc.target_ui.renderer.enabled);
	}

	[Fact]
	public void PauseMenuOpensThenContinueResumes()
	{
		Level(Eng);
		// Opening stops time and shows one background, at randomBgIndex, over the black backdrop.
		// Entries 0 to 3 become clickable and entry 4 is off. No HUD box is drawn and both markers
		// are hidden.
		Game.Click("GuiMenu");
		UI_menu_gameplay m = Script<UI_menu_gameplay>("GuiMenu");
		Assert.True(Time.timeScale == 0 && Sc.gamePause && Sc.menuIsOpen);
		Assert.Equal(new[] { m.bg[m.randomBgIndex] }, m.bg.Where(b => b.renderer.enabled));
		Assert.True(m.bg_black.renderer.enabled);
		Assert.All(m.menu.Take(4), g => Assert.True(Clickable(g)));
		Assert.False(m.menu[4].renderer.enabled || m.menu[4].collider.enabled);
		Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("Box"));
		Assert.False(Visible("target_ui") || Visible("target_ui_lock"));

		// Continue undoes each of these, and the three HUD boxes are drawn again.
		Game.Click("Ui_continue_button");
		Assert.True(Time.timeScale == 1 && !Sc.gamePause && !Sc.menuIsOpen);
		Assert.DoesNotContain(m.bg.Append(m.bg_black), b => b.renderer.enabled);
		Assert.All(m.menu.Take(4), g => Assert.False(g.renderer.enabled || g.collider.enabled));
		Assert.True(Clickable(m.menu[4]));
		Assert.True(Visible("target_ui") && Visible("target_ui_lock"));
		Assert.Equal(3, Engine.drawn.Count(d => d.StartsWith("Box")));

		// After the game is over, closing the menu leaves the time stopped.
		Sc.gameOver = true;
		Game.Click("GuiMenu");
		Game.Click("Ui_continue_button");
		Assert.True(Time.timeScale == 0 && !Sc.menuIsOpen);
	}

	[Fact]
	public void PausedGameIgnoresClicksOnRobotsAndButtons()
	{
		Level(Eng);
		GameObject robot = Robot(6, 0);
		cellButtonController buttons = Script<cellButtonController>("buttons");
		Game.Click("GuiMenu");
		// While paused, a robot click fills no target slot. The five cell buttons neither fire nor
		// raise the wrong-colour lock, and an active centre button plays no blast.
		Game.Click(robot.name);
		Assert.True(buttons.target[1] == null);
		for (int n = 1; n <= 5; n++) Game.Click("cellButton" + n);
		Assert.False(buttons.fire || Sc.errorClickCellButton);
		Script<cellCenter>("center").centerButtonIsActive = true;
		Game.Click("center");
		Assert.Equal(0, Played("animation center_blastSp:default"));

		Game.Click("Ui_continue_button");
		Game.Click(robot.name);
		Assert.Equal(robot.transform, buttons.target[1]);
	}

	[Fact]
	public void HowToPlayPageOpensAndCloses()
	{
		Level(Eng);
		Game.Click("GuiMenu");
		UI_menu_gameplay m = Script<UI_menu_gameplay>("GuiMenu");
		// Kept to check that the page hides this background and that closing restores it.
		GameObject chosen = m.bg[m.randomBgIndex];
		Game.Click("Ui_how_to_play");
		// The page is entry 7 with background 7. Entries 0 to 5 are hidden and 0 to 4 lose their
		// colliders. Entry 5 lights only while the close button is hovered.
		Assert.True(Clickable(m.menu[7]) && m.bg[7].renderer.enabled && !chosen.renderer.enabled);
		Assert.All(m.menu.Take(6), g => Assert.False(g.renderer.enabled));
		Assert.All(m.menu.Take(5), g => Assert.False(g.collider.enabled));

		Game.Hover("gui_menu_close");
		Assert.True(m.menu[5].renderer.enabled);
		Game.Leave("gui_menu_close");
		Assert.False(m.menu[5].renderer.enabled);

		Game.Click("gui_menu_close");
		Assert.All(m.menu.Take(4), g => Assert.True(Clickable(g)));
		Assert.True(chosen.renderer.enabled);
		Assert.False(m.bg[7].renderer.enabled || m.menu[7].renderer.enabled || m.menu[7].collider.enabled);
	}

	[Fact]
	public void SoundButtonFlipsOncePerClickAndIsSaved()
	{
		Level(Eng);
		Game.Click("GuiMenu");
		// The label names the action: with sound on it reads SOUND OFF, and after a click the
		// volume is 0 and it reads SOUND ON.
		Assert.Equal("SOUND OFF", Label());
		Game.Click("Ui_on_off_sounds");
		Assert.False(AudioListener.volume > 0 || Sc.soundOn);
		Assert.Equal("SOUND ON", Label());
		Restart();
		// The flipped value is saved as "False" and read by the next run.
		Assert.Equal("False", PlayerPrefs.GetString("sound_on_off"));

		PlayerPrefs.SetString("sound_on_off", "True");
		Level("Micro1_mobile", 1, "rus");
		Game.Click("GuiMenu");
		Assert.Equal("ЗВУК ОТКЛЮЧИТЬ", Label());
		// Two clicks flip twice, ending at volume 1 with "True" saved, so each click flips once.
		Game.Click("Ui_on_off_sounds");
		Assert.Equal("ЗВУК ВКЛЮЧИТЬ", Label());
		Game.Click("Ui_on_off_sounds");
		Assert.True(AudioListener.volume == 1 && Sc.soundOn);
		Assert.Equal("ЗВУК ОТКЛЮЧИТЬ", Label());
		Restart();
		Assert.Equal("True", PlayerPrefs.GetString("sound_on_off"));
	}

	// The saved sound_on_off is what soundOn starts from, so the label and the first click fit it.
	[Fact]
	public void SavedSoundOffIsWhatTheSoundButtonTurnsOn()
	{
		PlayerPrefs.SetString("sound_on_off", "False");
		Level(Eng);
		Game.Click("GuiMenu");
		Assert.Equal("SOUND ON", Label());
		Game.Click("Ui_on_off_sounds");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void MenuButtonsAreMarkedOnHoverAndExitQuits()
	{
		Level(Eng);
		Game.Click("GuiMenu");
		// The signs sit 0.5 left and right of the hovered button at its y; on leave they are
		// parked at x = -30 and 30.
		Game.Hover("Ui_exit_button");
		Transform l = Find("Ui_selectionSignL").transform, r = Find("Ui_selectionSignR").transform;
		Assert.Equal(new Vector3(-0.5f, -1, 0), l.position);
		Assert.Equal(new Vector3(0.5f, -1, 0), r.position);
		Game.Leave("Ui_exit_button");
		Assert.Equal(new Vector3(-30, 0, 0), l.position);
		Assert.Equal(new Vector3(30, 0, 0), r.position);
		Game.Click("Ui_exit_button");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// Shared loss check: over and paused, the failed animation and sound logged twice between
	/// them, the text shown, and restart and exit usable.
	/// </summary>
	static void AssertFailedUiShown()
	{
		Assert.True(Sc.gameOver && Sc.gamePause);
		Assert.Equal(2, Played("animation Ui_failed:default") + Played("sound failed"));
		Assert.True(Visible("Ui_failed_text") && Clickable(Find("Ui_failed_restart_button")) && Clickable(Find("Ui_failed_exit_button")));
	}

	[Fact]
	public void LevelIsLostWhenHealthRunsOutAndRestarts()
	{
		Level(Eng);
		sceneController first = Sc;
		// Before losing, the restart button does nothing, so the first controller survives.
		Game.Click("Ui_failed_restart_button");
		Game.Wait(0.05f);
		Assert.True(first != null);

		// h_index 0 loses within 0.05 s. Time keeps running and the red bar stays hidden until
		// about 2 s later, when time stops and it shows; the failed sound has played once.
		Sc.h_index = 0;
		Game.Wait(0.05f);
		AssertFailedUiShown();
		Assert.False(Time.timeScale == 0 || Visible("ui_health_danger_red"));
		Game.Wait(2f);
		Assert.True(Time.timeScale == 0 && Visible("ui_health_danger_red"));
		Assert.Equal(1, Played("sound failed"));

		// Restart reloads the English level with time at 1, the old controller destroyed and the
		// new one not over.
		Game.Click("Ui_failed_restart_button");
		Game.Wait(0.02f);
		Assert.Equal(Eng, Application.loadedLevelName);
		Assert.True(Time.timeScale == 1 && first == null && !Sc.gameOver);
	}

	[Fact]
	public void LostLevelRestartsInItsLanguageOrQuits()
	{
		Level("Micro1_mobile", 1, "rus");
		Sc.h_index = 0;
		Game.Wait(0.05f);
		Game.Click("Ui_failed_restart_button");
		Game.Wait(0.02f);
		// The Russian level reloads as Micro1_mobile, keeping the language.
		Assert.Equal("Micro1_mobile", Application.loadedLevelName);
		Assert.False(Sc.gameOver);

		Sc.h_index = 0;
		Game.Wait(0.05f);
		Game.Click("Ui_failed_exit_button");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HealthLineSlidesEatsBlocksAndEndsTheGameAtItsEnd()
	{
		Level(Eng);
		// Once active, the line is near x = 99.9 after 1 s. By 2.1 s it has taken a block, leaving
		// 2, and the red bar then flashes for under 0.5 s.
		Script<GUI_line_health_mover>("gui_line_health").moverActive = true;
		Transform line = Find("gui_line_health").transform;
		Game.Wait(1f);
		Assert.InRange(line.position.x, 99.895f, 99.905f);
		Game.Wait(1.1f);
		Assert.Equal(2, Count("gui_block_health_count"));
		Assert.True(Visible("ui_health_danger_red"));
		Game.Wait(0.5f);
		Assert.False(Visible("ui_health_danger_red"));
		Assert.False(Sc.gameOver);

		// From 98.92 the line ends the game within 0.3 s and then stays put. The red bar returns
		// about 2.1 s later, with time stopped.
		LineAt("gui_line_health", 98.92f, -5);
		Game.Wait(0.3f);
		AssertFailedUiShown();
		float x = line.position.x;
		Game.Wait(1f);
		Assert.Equal(x, line.position.x);
		Assert.False(Visible("ui_health_danger_red"));
		Game.Wait(1.1f);
		Assert.True(Time.timeScale == 0 && Visible("ui_health_danger_red"));
	}

	[Fact]
	public void EveryFiveKillsMoveTheProgressLine()
	{
		Level(Eng);
		Transform line = Find("gui_line_microbes").transform;
		Blast(4);
		Game.Wait(0.6f);
		Assert.Equal(100f, line.position.x);
		Assert.Equal(1, Sc.mCountToDmg);
		Assert.Contains("Box x=239.3 y=13.1 w=425.1 h=15", Engine.drawn);
		Blast(1);
		Game.Wait(0.7f);
		// 0.5 s at 1/2 unit a second.
		Assert.InRange(line.position.x, 99.73f, 99.76f);
		Assert.Equal(5, Sc.mCountToDmg);
		Assert.False(Script<GUI_line_microbes_mover>("gui_line_microbes").moverActive);
	}

	// The factor comes from the saved level, which Awake reads before sceneController.Start has run.
	[Fact]
	public void ProgressLineIsSlowerOnLaterLevels()
	{
		Level(Eng, 3);
		Blast(5);
		Game.Wait(0.7f);
		// 0.5 s at 1/12 unit a second.
		Assert.InRange(Pos("gui_line_microbes").x, 99.95f, 99.965f);
	}

	[Fact]
	public void BlocksDoNotCompleteTheLevel()
	{
		Level(Eng);
		// From 99.75, five kills leave 6 blocks and set completeLevel_a with spawning still on.
		// None of the completion states follows.
		LineAt("gui_line_microbes", 99.75f);
		Blast(5);
		Game.Wait(0.5f);
		Assert.Equal(6, Count("gui_block_microbes_count"));
		Assert.True(Sc.completeLevel_a && Sc.loadingMicrorobots);
		Assert.False(Sc.completeLevel_b || Sc.complete || Visible("Ui_complete_bg"));
	}

	[Fact]
	public void ProgressAtZeroCompletesOnceNoRobotIsLeft()
	{
		Level(Eng);
		GameObject far = Robot(9, 0);
		// With m_index at 6, one kill sets completeLevel_b and stops spawning while the far robot
		// lives. Moved beside the cell, it lets the level complete within 0.1 s, and 1 s later no
		// robot is left.
		Sc.m_index = 6;
		Blast(1);
		Assert.True(Sc.completeLevel_b && !Sc.loadingMicrorobots);
		Assert.False(Sc.completeLevel_a || Sc.complete || Visible("Ui_complete_bg"));

		far.transform.position = new Vector3(3.5f, 0, 0.7f);
		Game.Wait(0.1f);
		Assert.True(Sc.completeLevel_a && Sc.complete && Visible("Ui_complete_bg"));
		Game.Wait(1f);
		Assert.Equal(0, Count("microrobots"));
	}

	static void Win()
	{
		// The line just short of its end trigger.
		LineAt("gui_line_microbes", 96.305f);
		Blast(5);
		Game.Wait(0.3f);
	}

	[Fact]
	public void WonLevelLoadsTheNextWaveWithTheSavedValues()
	{
		// The saved 10 plus 5 won kills gives 15, which carries to the next wave and is saved. A
		// robot made after winning is destroyed with an explosion.
		PlayerPrefs.SetInt("destroyed_microbes_totally", 10);
		Level(Eng);
		Win();
		Assert.True(Sc.complete && !Sc.loadingMicrorobots);
		Assert.Equal(2, Played("sound complete") + Played("animation Ui_completeCtrl:default"));
		Assert.True(Visible("Ui_complete_bg") && Visible("Ui_complete_text") && Visible("Ui_complete_title"));
		Assert.True(Clickable(Find("Ui_complete_exit_button")) && Clickable(Find("Ui_load_next_lvl_button")));
		Assert.Equal("1 WAVE OF MICROMACHINES BEEN STOPPED", Text("Ui_complete_text"));
		GameObject late = Robot(9, 0);
		Game.Wait(0.05f);
		Assert.True(late == null);
		Assert.NotNull(Find("sprite_electro_explode1(Clone)"));

		// The next wave reloads the same scene as wave 2, and its text counts 6 - 2 = 4 waves
		// left.
		Game.Click("Ui_load_next_lvl_button");
		Game.Wait(0.02f);
		Assert.Equal(Eng, Application.loadedLevelName);
		Assert.True(Time.timeScale == 1 && Text("Ui_wawe_number") == "2");
		Assert.Equal(15, Sc.destroyed_microbes_totally);
		Game.Wait(2.05f);
		Assert.Equal("2 WAVE OF MICROMACHINES BEEN STOPPED. STILL REMAINS 4 WAVES", Text("Ui_complete_text"));
		Restart();
		Assert.Equal(2, PlayerPrefs.GetInt("lastLevelPlayed"));
		Assert.Equal(15, PlayerPrefs.GetInt("destroyed_microbes_totally"));
		Assert.Equal("True", PlayerPrefs.GetString("sound_on_off"));
	}

	[Fact]
	public void RussianNextWaveAndCompleteTextInRussian()
	{
		// At level 5 the Russian text reports one wave left, and the next wave loads as wave 6 in
		// the Russian scene.
		Level("Micro1_mobile", 5, "rus");
		Win();
		Game.Wait(1.7f);
		Assert.Equal("ОСТАНОВЛЕНА 5 ВОЛНА МИКРОМАШИН.  ОСТАЛОСЬ ЕЩЁ 1 ВОЛНА", Text("Ui_complete_text"));
		Game.Click("Ui_load_next_lvl_button");
		Game.Wait(0.02f);
		Assert.Equal("Micro1_mobile", Application.loadedLevelName);
		Assert.Equal("6", Text("Ui_wawe_number"));
	}

	[Fact]
	public void CompleteExitSavesAndQuits()
	{
		// Sound is turned off first, so exiting after winning level 2 saves level 3, 5 kills and
		// "False".
		Level(Eng, 2);
		Game.Click("GuiMenu");
		Game.Click("Ui_on_off_sounds");
		Game.Click("Ui_continue_button");
		Win();
		Game.Click("Ui_complete_exit_button");
		Assert.True(Engine.quit);
		Restart();
		Assert.Equal(3, PlayerPrefs.GetInt("lastLevelPlayed"));
		Assert.Equal(5, PlayerPrefs.GetInt("destroyed_microbes_totally"));
		Assert.Equal("False", PlayerPrefs.GetString("sound_on_off"));
	}

	[Fact]
	public void LastWaveEndsWithTheTitles()
	{
		// Winning wave 6 skips the complete screen and sound. Titles appear 2.5 to 2.9 s later,
		// with the exit button reparented under cameraTarget and the menu button off. The camera
		// body turns kinematic between 4.7 and 5.0 s, and the titles sound has played once.
		Level(Eng, 6);
		Win();
		Assert.True(Sc.complete && !Visible("Ui_complete_bg"));
		Assert.Equal(0, Played("sound complete"));
		Game.Wait(2.5f);
		Assert.False(Visible("Ui_end_titles"));
		Game.Wait(0.4f);
		Assert.True(Visible("Ui_end_titles"));
		GameObject exit = Find("Ui_complete_exit_button");
		Assert.True(Clickable(exit) && exit.transform.parent == Find("cameraTarget").transform);
		Assert.Equal(new Vector3(-2.632627f, -4, -3.5f), exit.transform.position);
		Assert.False(Find("GuiMenu").renderer.enabled || Find("GuiMenu").collider.enabled);
		Game.Wait(1.8f);
		Assert.False(Camera.main.rigidbody.isKinematic);
		Game.Wait(0.3f);
		Assert.True(Camera.main.rigidbody.isKinematic);
		Assert.Equal(1, Played("sound end_titles"));
	}
}
