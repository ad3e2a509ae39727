using System;
using UnityEngine;

/// <summary>
/// The host's stand-in for the game's scenes and prefabs: each builder makes the objects that the
/// scripts find by name or tag, with the scripts and the inspector fields that they read. Art is a
/// blank placeholder.
/// </summary>
public static class Scenes
{
	public const string Language = "SelectLanguage";

	public static void Register()
	{
		Engine.RegisterScene(Language, BuildLanguage);
		Engine.RegisterScene("MainMenu_mobile", BuildMenu);
		Engine.RegisterScene("MainMenu_mobile_eng", BuildMenu);
		Engine.RegisterScene("Micro1_mobile", BuildLevel);
		Engine.RegisterScene("Micro1_mobile_eng", BuildLevel);
		RegisterPrefabs();
	}

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Shown(string name, float x, float y, float z, bool visible = true, GameObject parent = null)
	{
		GameObject g = Obj(name, x, y, z, parent);
		g.AddComponent<Renderer>().enabled = visible;
		return g;
	}

	static GameObject Button(string name, float x, float y, float z, bool visible = true)
	{
		GameObject g = Shown(name, x, y, z, visible);
		g.AddComponent<BoxCollider>().enabled = visible;
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static AudioClip[] Clips(params string[] names) { return Array.ConvertAll(names, Clip); }

	static GameObject Camera(string name, float x, float y, float z, bool main = true)
	{
		GameObject g = Obj(name, x, y, z);
		if (main) g.tag = "MainCamera";
		Add<Camera>(g);
		return g;
	}

	// --- The language scene, where the game starts.
	static void BuildLanguage()
	{
		Add<selectLanguageSceneCtrl>(Obj("SceneController", 0, 0, 0));
		Shown("sign", -4, -2, -0.5f, false);
		Shown("sign2", 0, -2, -0.5f, false);
		Add<selectLanguage>(Button("rus", -4, 0, 0));
		Add<selectLanguage>(Button("eng", 0, 0, 0));
		Add<selectLanguage>(Button("save_rus", -4, -2, 0));
		Add<selectLanguage>(Button("save_eng", 0, -2, 0));
		GameObject cam = Camera("Main Camera", 0, 0, -10);
		Add<AudioListener>(cam);
		Add<converterToTouch>(cam);
	}

	// --- The main menu, in either language.
	static GameObject MenuButton(string name, string buttonName, float y, bool visible)
	{
		GameObject g = Button(name, 0, y, 0, visible);
		Add<main_menu_buttons>(g, b => b.buttonName = buttonName);
		return g;
	}

	static void BuildMenu()
	{
		GameObject sc = Obj("sceneController", 0, 0, 0);
		Add<AudioSource>(sc);
		GameObject cam = Camera("Main Camera", 0, 0, -10);
		Add<AudioListener>(cam);
		Add<converterToTouch>(cam);
		Shown("main_menu_selection_glow", 6.63f, -8.35f, -0.69f);
		Shown("main_menu_selection_sign", 20.54f, -8.64f, -0.15f);
		Shown("main_menu_selection_sign2", 25.21f, -8.64f, -0.15f);
		Add<mainMenuSceneController>(sc, m =>
		{
			m.bg = Shown("menu_bg", 0, 0, 1);
			m.howToPlayBg = Shown("how_to_play_page", 0, 0, 0.9f, false);
			m.menuLine = Shown("menu_line", -3, 0, 0);
			m.loadingText = Shown("loading_text", 0, -3, 0, false);
			m.moviePlane = Obj("movie_plane", 0, 0, 2);
			m.startGameButton = MenuButton("F_StartGame", "startGame", 2, true);
			m.newGameButton = MenuButton("F_NewGame", "newGame", 2, false);
			m.continueGameButton = MenuButton("F_ContinueGame", "continueGame", 1, false);
			m.aboutButton = MenuButton("F_HowToPlay", "howToPlay", 0, true);
			m.exitGameButton = MenuButton("F_Exit", "exit", -1, true);
			m.howToPlayExitButton = MenuButton("F_HowToPlayExit", "howToPlayExitButton", 3, false);
			m.sounds = Clips("menu_click");
		});
	}

	// --- The level, Micro1, in either language.
	static readonly Vector3[] slotPositions = {
		new Vector3(0.0007969737f, 1.340022f, 0.6879687f), new Vector3(1.291298f, 0.3385593f, 0.6879687f),
		new Vector3(0.8162387f, -1.135006f, 0.6876097f), new Vector3(-0.656759f, -1.220012f, 0.6876097f),
		new Vector3(-1.362661f, 0.2783549f, 0.691884f) };
	static readonly Quaternion[] slotRotations = {
		Quaternion.Euler(90, 0, 0), Quaternion.Euler(12.15596f, 270.3853f, 270.169f),
		Quaternion.Euler(312.6522f, 294.8061f, 230.2077f), Quaternion.Euler(298.782f, 90.55955f, 89.87841f),
		Quaternion.Euler(16.84001f, 93.12115f, 91.78806f) };

	static GameObject Drone(int n)
	{
		Vector3 p = slotPositions[n - 1];
		GameObject g = Shown("sp_fly" + n, p.x, p.y, p.z);
		g.transform.rotation = slotRotations[n - 1];
		g.tag = "sp_fly";
		g.layer = 2;
		Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
		Add<SphereCollider>(g, s => s.radius = 0.1f);
		Add<sp_fly>(g);
		Add<sp_fly_plane>(Obj("sp_fly_plane", 0, 0, 0, g));
		return g;
	}

	static GameObject Marker(string name, float x)
	{
		GameObject g = Shown(name, x, 0, 0);
		g.transform.rotation = Quaternion.Euler(270, 0, 0);
		Add<target_ui>(g);
		return g;
	}

	static GameObject MenuItem(string name, float y, GameObject menu, bool text = false)
	{
		GameObject g = Button(name, 0, y, 0, false);
		if (text) Add<TextMesh>(g);
		Add<Ui_menu_buttons>(g, b => b.UI_menu_gameplay = menu);
		return g;
	}

	static GameObject Line(string name, string blockTag, string endName, float y, float[] blocks, float end, GameObject sc)
	{
		GameObject line = Obj(name, 100, y, 0);
		line.layer = 5;
		Add<BoxCollider>(line, c => c.size = new Vector3(0.1f, 1, 1));
		Add<Rigidbody>(line, r => { r.isKinematic = true; r.useGravity = false; });
		foreach (float x in blocks)
		{
			GameObject b = Obj(blockTag, x, y, 0);
			b.tag = blockTag;
			b.layer = 5;
			Add<BoxCollider>(b, c => { c.size = new Vector3(0.1f, 1, 1); c.isTrigger = true; });
		}
		GameObject e = Obj(endName, end, y, 0);
		e.layer = 5;
		Add<BoxCollider>(e, c => { c.size = new Vector3(0.1f, 1, 1); c.isTrigger = true; });
		return line;
	}

	static void BuildLevel()
	{
		GameObject cam = Camera("Main Camera", 0.4f, 0.4f, -10);
		Add<AudioListener>(cam);
		Add<Rigidbody>(cam, r => r.useGravity = false);
		Add<converterToTouch>(cam);
		GameObject cameraTarget = Obj("cameraTarget", 0.4f, 0.4f, -5);
		Add<camera_target>(cameraTarget, t => t.camera = cam.transform);
		Add<camera_rotation_cor>(cam, c => c.camera_target = cameraTarget.transform);
		Add<ctrl_camera_pos_fix>(Camera("water_camera", 0.2f, -18, -7.172844f, false));

		GameObject scObj = Obj("sceneController", 0, 0, 0);
		sceneController sc = Add<sceneController>(scObj);

		// The cell: its centre button, its hull colliders and the target the robots fly at.
		Obj("centerTarget", 0, 0, 0.7f);
		Add<BoxCollider>(Obj("hidden_slide_corpus", 0, 0, 0.7f), c => { c.size = new Vector3(2.4f, 2.4f, 0.2f); c.isTrigger = true; });
		GameObject hull = Obj("external_corpus_col", 0, 0, 0.7f);
		hull.layer = 2;
		Add<BoxCollider>(hull, c => c.size = new Vector3(3, 3, 0.4f));
		GameObject blast = Obj("center_blastSp", 0, 0, 0.7f);
		blast.tag = "center_blastSp";
		blast.layer = 2;
		Add<BoxCollider>(blast, c => { c.size = new Vector3(7, 7, 2); c.enabled = false; });
		Add<Animation>(blast);
		Add<BlastClip>(blast);
		GameObject center = Button("center", 0, 0, 0.2f);
		center.GetComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);
		Add<AudioSource>(center);
		Add<cellCenter>(center, c =>
		{
			c.center_blastSp = blast;
			c.sounds = Clips("center_blast", "field_off2a", "field_off2b", "field_off1", "power_on", "buttons_unlock", "wrong_button");
			c.errorClickSprites = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				c.errorClickSprites[i] = Shown("error_sprite" + (i + 1), 0, 0, 0.1f, false);
				Add<Animator>(c.errorClickSprites[i], a => a.enabled = false);
			}
		});

		// The drones, their slots and the coloured buttons that fire them.
		GameObject buttons = Obj("buttons", 0, 0, 0);
		var slots = new GameObject[5];
		for (int n = 1; n <= 5; n++)
		{
			Drone(n);
			Vector3 p = slotPositions[n - 1];
			slots[n - 1] = Obj("spFly" + n + "_test", p.x, p.y, p.z);
			slots[n - 1].layer = 2;
			Add<BoxCollider>(slots[n - 1], c => { c.size = new Vector3(0.6f, 0.6f, 0.6f); c.isTrigger = true; });
			Add<sp_test>(slots[n - 1]);
		}
		Add<cellButtonController>(buttons, c =>
		{
			c.sp1_test = slots[0]; c.sp2_test = slots[1]; c.sp3_test = slots[2]; c.sp4_test = slots[3]; c.sp5_test = slots[4];
		});
		string[] colours = { "green", "red", "orange", "darkblue", "blue" };
		for (int n = 1; n <= 5; n++)
		{
			double a = Math.PI / 2 - (n - 1) * 2 * Math.PI / 5;
			GameObject b = Button("cellButton" + n, 0.9f * (float)Math.Cos(a), 0.9f * (float)Math.Sin(a), 0.2f);
			b.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.1f);
			b.tag = "cellButton";
			int k = n;
			Add<cellButtonsData>(b, d => { d.buttonN = k; d.buttonColor = colours[k - 1]; d.cellButtonController = buttons; });
		}
		sc.greenButton = Shown("button_green", 0, 0, 0.1f);
		sc.redButton = Shown("button_red", 0, 0, 0.1f);
		sc.orangeButton = Shown("button_orange", 0, 0, 0.1f);
		sc.dblueButton = Shown("button_darkblue", 0, 0, 0.1f);
		sc.blueButton = Shown("button_blue", 0, 0, 0.1f);

		Marker("target_ui", 20);
		Marker("target_ui_lock", 22);
		Add<microrobot_loader_v>(Obj("microrobot_loader_v", 0, 9, 0.7f), l => l.sceneController = scObj);
		Add<microrobot_loader_h>(Obj("microrobot_loader_h", 13, 0, 0.7f), l => l.sceneController = scObj);

		// The pause menu: menu[4] is its button, menu[7] the close button of the how-to-play page.
		// The button is pinned in the robots' plane; a trigger lets them pass and still takes clicks.
		GameObject menu = Button("GuiMenu", 0, 0, 0);
		menu.collider.isTrigger = true;
		var m = Add<UI_menu_gameplay>(menu);
		m.menu = new[] {
			MenuItem("Ui_continue_button", 2, menu), MenuItem("Ui_how_to_play", 1, menu),
			MenuItem("Ui_on_off_sounds", 0, menu, true), MenuItem("Ui_exit_button", -1, menu),
			menu, Shown("Ui_menu_close_glow", 0, 0, 0, false), Shown("Ui_menu_title", 0, 3, 0, false),
			MenuItem("gui_menu_close", 0, menu) };
		m.bg = new GameObject[8];
		for (int i = 0; i < 8; i++) m.bg[i] = Shown("Ui_menu_bg" + i, 0, 0, 0.5f, false);
		m.bg_black = Shown("Ui_menu_bg_black", 0, 0, 0.6f, false);
		sc.GuiMenu = menu;
		sc.GuiMenuClose = m.menu[7];
		sc.Ui_selectionSignL = Shown("Ui_selectionSignL", -30, 0, 0);
		sc.Ui_selectionSignR = Shown("Ui_selectionSignR", 30, 0, 0);
		sc.dangerScreenLineL = Obj("danger_line_L", 0, 0, 0);
		sc.dangerScreenLineR = Obj("danger_line_R", 0, 0, 0);
		sc.dangerScreenLineT = Obj("danger_line_T", 0, 0, 0);
		sc.dangerScreenLineB = Obj("danger_line_B", 0, 0, 0);

		// Defeat: the failed UI and the health line.
		GameObject failed = Obj("Ui_failed", 0, 0, -0.5f);
		Add<Animation>(failed);
		Add<AudioSource>(failed, a => a.clip = Clip("failed"));
		sc.failedUiGroup = new[] { failed, Shown("Ui_failed_text", 0, 1, -0.5f, false),
			MenuItem("Ui_failed_restart_button", 0, menu), MenuItem("Ui_failed_exit_button", -1, menu) };
		GameObject red = Shown("ui_health_danger_red", 0, 0, -0.6f, false);
		sc.GuiHealthLineMover = Line("gui_line_health", "gui_block_health_count", "gui_block_health_end_trigger", -5,
			new[] { 99.7f, 99.4f, 99.1f }, 98.8f, scObj);
		Add<GUI_line_health_mover>(sc.GuiHealthLineMover, l => { l.sceneController = scObj; l.ui_health_danger_red = red; });
		sc.GuiMicrobesLineMover = Line("gui_line_microbes", "gui_block_microbes_count", "gui_block_microbes_end_trigger", 0,
			new[] { 99.6f, 99.1f, 98.6f, 98.1f, 97.6f, 97.1f, 96.6f }, 96.2f, scObj);
		Add<GUI_line_microbes_mover>(sc.GuiMicrobesLineMover, l => l.sceneController = scObj);

		// Level complete and the end titles.
		GameObject complete = Obj("Ui_completeCtrl", 0, 0, -0.5f);
		Add<AudioSource>(complete, a => a.clip = Clip("complete"));
		Add<Animation>(complete);
		GameObject titles = Shown("Ui_end_titles", 0, 0, -0.5f, false);
		Add<AudioSource>(titles, a => a.clip = Clip("end_titles"));
		GameObject text = Shown("Ui_complete_text", 0, 1, -0.5f, false);
		Add<TextMesh>(text, t => t.text = "1 WAVE OF MICROMACHINES BEEN STOPPED");
		GameObject title = Shown("Ui_complete_title", 0, 2, -0.5f, false);
		Add<TextMesh>(title, t => t.text = "WAVE COMPLETE");
		Add<Ui_completeCtrl>(complete, c =>
		{
			c.sceneCtrl = scObj;
			c.cameraTarget = cameraTarget;
			c.uiElements = new[] { Shown("Ui_complete_bg", 0, 0, -0.4f, false), text, title,
				MenuItem("Ui_complete_exit_button", -1, menu), MenuItem("Ui_load_next_lvl_button", 0, menu), titles };
		});

		// The wave splash, the danger screen and the water.
		GameObject splash = Obj("Ui_wawe_splash", 0, 0, -0.5f);
		Add<Animation>(splash);
		GameObject number = Shown("Ui_wawe_number", 0, 0, -0.5f, false);
		Add<TextMesh>(number);
		GameObject image = Shown("Ui_wawe_splash_image", 0, 0, -0.4f, false);
		Add<Ui_waweSplashCtrl>(splash, w => { w.waweSplashImage_ru = image; w.waweN = number; w.sceneCtrl = scObj; });
		Add<UI_danger_screen>(Shown("UI_danger_screen", 0, 0, -0.3f), d => d.sceneController = scObj);
		GameObject water = Shown("cameraSnakeWaterPlane", 0.2f, -18, 0);
		Add<MeshFilter>(water, f => f.mesh = Grid(5, 2.5f));
		sc.cameraSnakeWaterPlane = water;
		Add<Wave>(water, w => w.height1 = 0);

		// Decoration.
		Add<texture_offset>(Shown("bg_flow", 0, 0, 3));
		Add<texture_rotate>(Shown("bg_flow2", 0, 0, 3.1f));
		Add<microrobot_stop>(Shown("microrobot_idle", -9, 5, 0.7f));
		Add<UI_microbes_line>(Obj("UI_microbes_line", 0, 0, 0), u =>
		{
			u.imagePattern_m = new Texture2D { name = "microbes_line" };
			u.imagePattern_m_bottom = new Texture2D { name = "microbes_line_bottom" };
			u.imagePattern_h = new Texture2D { name = "health_line" };
			u.imagePattern_h_bottom = new Texture2D { name = "health_line_bottom" };
		});

		sc.explope1_MicrobSounds = Clips("explode1a", "explode1b", "explode1c", "explode1d", "explode1e", "explode1f");
		sc.explope2_MicrobSounds = Clips("explode2a", "explode2b", "explode2c");
		sc.spFlyShotSounds = Clips("shot1", "shot2", "shot3", "shot4");
	}

	/// <summary>A flat square grid of n by n cells in the local x-z plane.</summary>
	static Mesh Grid(int n, float cell)
	{
		var v = new Vector3[(n + 1) * (n + 1)];
		for (int i = 0; i <= n; i++)
			for (int j = 0; j <= n; j++)
				v[i * (n + 1) + j] = new Vector3((j - n / 2f) * cell, 0, (i - n / 2f) * cell);
		var t = new int[n * n * 6];
		for (int i = 0, k = 0; i < n; i++)
			for (int j = 0; j < n; j++, k += 6)
			{
				int a = i * (n + 1) + j;
				t[k] = a; t[k + 1] = a + n + 1; t[k + 2] = a + 1;
				t[k + 3] = a + 1; t[k + 4] = a + n + 1; t[k + 5] = a + n + 2;
			}
		return new Mesh { vertices = v, triangles = t };
	}

	// --- Prefabs, for Resources.Load("Prefabs/...").
	static GameObject Robot(string name, int type)
	{
		GameObject g = Shown(name, 0, 0, 0.7f);
		g.tag = "microrobots";
		Add<BoxCollider>(g, c => c.size = new Vector3(1.5f, 1.5f, 3));
		Add<Rigidbody>(g, r => r.useGravity = false);
		GameObject model = Obj("model", 0, 0, 0, g);
		Add<Animator>(model);
		Add<microrobot_model>(model, mm => { mm.mover = g; mm.microrobotType = type; });
		GameObject poison = Shown("smouk_poison1", 0, 0, 0, false, g);
		Add<Animator>(poison, a => a.enabled = false);
		Add<microrobot_alphaPlaneLookAt>(Obj("alpha_plane", 0, 0, 0, g));
		Add<microrobot>(g, r =>
		{
			r.microrobotType = type;
			r.model = model;
			r.smouk_poison1 = poison;
			if (type != 4) return;
			r.model4Mtl = Shown("model4Mtl", 0, 0, 0, true, g);
			r.type4destroyMtl = new Material { name = "type4destroy" };
			r.modul1 = Module("modul1", g, 0.6f, 0);
			r.modul2 = Module("modul2", g, -0.6f, 0);
			r.modul3 = Module("modul3", g, 0, -0.6f);
		});
		return g;
	}

	// A module of a type 4 robot: a type 5 robot of its own, asleep until the code detaches it. It sits
	// beside or behind the robot, in the robots' plane (the robot's local y and z as it flies in).
	static GameObject Module(string name, GameObject parent, float y, float z)
	{
		GameObject m = Robot(name, 5);
		m.transform.parent = parent.transform;
		m.transform.localPosition = new Vector3(0, y, z);
		m.GetComponent<microrobot>().enabled = false;
		m.GetComponent<BoxCollider>().enabled = false;
		Add<SphereCollider>(m, s => s.enabled = false);
		m.rigidbody.isKinematic = true;
		return m;
	}

	static void Prefab(string name, GameObject g) { Engine.RegisterPrefab("Prefabs/" + name, g); }

	// An effect sprite with its one component.
	static void Effect<T>(string name) where T : Component, new()
	{
		GameObject g = Shown(name, 0, 0, 0);
		Add<T>(g);
		Prefab(name, g);
	}

	static void RegisterPrefabs()
	{
		Prefab("microrobot", Robot("microrobot", 1));
		for (int type = 2; type <= 4; type++) Prefab("microrobot_type" + type, Robot("microrobot_type" + type, type));
		for (int n = 1; n <= 5; n++) Prefab("sp_fly" + n, Drone(n));
		Prefab("target_ui", Marker("target_ui", 0));
		Prefab("target_ui_lock", Marker("target_ui_lock", 0));
		Effect<sprite_explode_electro1_remover>("sprite_electro_explode1");
		Effect<sprite_explode_electro2_remover>("sprite_electro_explode2");
		Effect<sprite_sparks1_remover>("sprite_sparks1");
		Effect<type4_mover_destroy_cloud>("sprite_type4_destroy_cloud");
		Effect<Animator>("smouk_poison1");
		Prefab("sprite_plazma_ridlle", Shown("sprite_plazma_ridlle", 0, 0, 0));
		Prefab("sprite_sparks_type3_attack1", Shown("sprite_sparks_type3_attack1", 0, 0, 0));
		Prefab("sprite_sparks_type3_attack2", Shown("sprite_sparks_type3_attack2", 0, 0, 0));
	}
}

/// <summary>
/// Does the part of center_blastSp's animation clip that the code needs: while the clip plays, the
/// blast's collider is on and reaches the robots around the cell.
/// </summary>
public class BlastClip : MonoBehaviour
{
	void Update()
	{
		collider.enabled = animation.isPlaying;
	}
}
