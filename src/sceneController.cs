/*
 * Holds the per-scene game state that the spawners and UI read. Start loads the language, last
 * level, sound setting and total destroyed count from PlayerPrefs, using defaults when a key is
 * missing. Each Update keeps the menu and the danger-screen lines on the camera's screen edges,
 * re-creates missing target markers and checks two bar widths. h_index and m_index are drawn as
 * box widths in OnGUI. When h_index reaches zero the game ends and time freezes; when m_index
 * reaches zero spawning stops and completion is flagged. Coroutines time the refill of the damage
 * counter, the danger-screen reset and the freeze.
 */
using UnityEngine;
using System;
using System.Collections;

public class sceneController : MonoBehaviour {
	

	public bool gameOver;
	public bool gamePause;
	public bool complete;
	public bool errorClickCellButton;
	
	public int microbesCount;
	public int sum_microbesCount;
	public int qtyOfAnnihilated;
	private bool timer;

	public bool dangerScreen;
	public int dangerCount;
	public int healthDamageTimer;

	public GameObject GuiMicrobesLineMover;
	public GameObject GuiHealthLineMover;

	public AudioClip[] explope1_MicrobSounds;
	public AudioClip[] explope2_MicrobSounds;
	public AudioClip[] spFlyShotSounds;

	public int microbesWaweN;
	public bool completeLevel_a;
	public bool completeLevel_b;

	public GameObject GuiMenu;
	public GameObject GuiMenuClose;

	public GameObject dangerScreenLineL;
	public GameObject dangerScreenLineR;
	public GameObject dangerScreenLineT;
	public GameObject dangerScreenLineB;
	
	
	public GameObject Ui_selectionSignL;
	public GameObject Ui_selectionSignR;
	public Vector3 Ui_selectionSignL_StartPos;
	public Vector3 Ui_selectionSignR_StartPos;
	
	private static Plane plane;
	
	public GameObject greenButton;
	[HideInInspector] public Vector3 posGreenButton;
	public GameObject redButton;
	[HideInInspector] public Vector3 posRedButton;
	public GameObject orangeButton;
	[HideInInspector] public Vector3 posOrangeButton;
	public GameObject dblueButton;
	[HideInInspector] public Vector3 posDblueButton;
	public GameObject blueButton;
	[HideInInspector] public Vector3 posBlueButton;
	
	public GameObject[] failedUiGroup;
	
	public GameObject target_ui;
	public GameObject target_ui_lock;
	public GameObject target_ui_base;
	
	public GameObject cameraSnakeWaterPlane;

	public bool soundOnOffWait;
	public int destroyed_microbes_totally;

		public bool sound_on_off;
	
	public string language;

	public GUIStyle health_line;
	public GUIStyle microbes_line;
	public GUIStyle gui_bg;

	public float h_index;
	public float m_index;

	private bool h_end_switcher = true;

	public int mCountToDmg = 5;
	public int Start_mCountToDmg = 5;

	public bool loadingMicrorobots = true;

	public int m_line_minus_multiplier;

	public bool menuIsOpen;
	public bool soundOn = true;
	public bool microrobotsExistOnScene;
	public string putToSave = "Assets/Resources/SaveGame/save.mw";
	public int lastLevelPlayed = 1;
	
	public GameObject[] microrobots;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("language")){
			language = PlayerPrefs.GetString("language");
		}
		else {
			language = "eng"; 
		}

		if(PlayerPrefs.HasKey("lastLevelPlayed")){
			lastLevelPlayed = PlayerPrefs.GetInt("lastLevelPlayed");
		}
		else {
			lastLevelPlayed = 1; 
		}

		if(PlayerPrefs.HasKey("sound_on_off")){
			// The value is stored as a string, so it must parse as "True" or "False" in any letter
			// case; other text makes Convert.ToBoolean throw.
			sound_on_off = Convert.ToBoolean(PlayerPrefs.GetString("sound_on_off"));
		}
		else {
			sound_on_off = true; 
		}

		if(PlayerPrefs.HasKey("destroyed_microbes_totally")){
			destroyed_microbes_totally = PlayerPrefs.GetInt("destroyed_microbes_totally");
		}
		else {
			destroyed_microbes_totally = 0; 
		}
		
		if(sound_on_off){
			AudioListener.volume = 1;
		}
		if(!sound_on_off){
			AudioListener.volume = 0;
		}

		completeLevel_a = false;
		microbesWaweN = 1;

		loadingMicrorobots = true;
		timer = true;
		mCountToDmg = 5;
		Start_mCountToDmg = 5;

		dangerScreen = false;
		dangerCount = 0;
		Ui_selectionSignL_StartPos = Ui_selectionSignL.transform.position;
		Ui_selectionSignR_StartPos = Ui_selectionSignR.transform.position;
		
		errorClickCellButton = false;
		soundOn = sound_on_off;
		soundOnOffWait = false;
		target_ui = GameObject.Find("target_ui");
		target_ui_lock = GameObject.Find("target_ui_lock");
		
		posGreenButton = greenButton.transform.position;
		posRedButton = redButton.transform.position;
		posOrangeButton = orangeButton.transform.position;
		posDblueButton = dblueButton.transform.position;
		posBlueButton = blueButton.transform.position;

		// Widths start as fractions of the screen width: at 1280 pixels, h_index is 160 and
		// m_index is about 449.
		h_index = Screen.width/8f;
		m_index = Screen.width/2.85f;

		// Levels 2 and up use their own number; level 1 and below use 2.
		if(lastLevelPlayed >= 2){ 
			m_line_minus_multiplier = lastLevelPlayed;
		}
		else {
			m_line_minus_multiplier = 2;
		}
	}

	/// <summary>
	/// Casts a ray from the main camera through the screen point onto the plane rebuilt each Update
	/// through this object along its forward axis; if the ray misses, for example when it runs
	/// parallel to the plane, the result stays Vector3.zero.
	/// </summary>
	public Vector3 CalcPosition(Vector2 screenPos) {
	    Ray ray = Camera.main.ScreenPointToRay( screenPos);
	    
	    float distance = 0;
	    Vector3 intersection = Vector3.zero;
	    if (plane.Raycast (ray, out distance)) {
	        intersection = ray.GetPoint(distance);
	    }
	    
	    return intersection;
	}


	// Update is called once per frame
	void Update () {
		microrobots = GameObject.FindGameObjectsWithTag("microrobots");
		
		if(mCountToDmg <= 0) {
			GuiMicrobesLineMover.GetComponent<GUI_line_microbes_mover>().moverActive = true;

			// The timer flag lets only one TimerRestart run at a time while mCountToDmg stays at
			// or below 0.
			if(timer == true){
				StartCoroutine(TimerRestart(0.5f));
				timer = false;
			}
			
		
		}
		
		
		if(dangerScreen == true){
			// A new check starts on every frame the flag is set; each one clears the flag half a
			// second later, but only if dangerCount is 0 or below by then.
			StartCoroutine(dangerScreenOff(0.5f));
		}
		
		if(gameOver == true){
			gamePause = true;
		}
		
		if(gamePause == true){
			if(target_ui != null) target_ui.renderer.enabled = false;
			if(target_ui_lock != null) target_ui_lock.renderer.enabled = false;
		}
		
		
		if(cameraSnakeWaterPlane.GetComponent<Wave>().height1 < 0.05f){
			// Adds deltaTime/100 each frame, about 0.01 per second, so a height of 0 reaches the
			// 0.05 cap in about 5 seconds; the next check clamps any overshoot.
			cameraSnakeWaterPlane.GetComponent<Wave>().height1 += (Time.deltaTime / 100);
		}
		if(cameraSnakeWaterPlane.GetComponent<Wave>().height1 > 0.05f){
			cameraSnakeWaterPlane.GetComponent<Wave>().height1 = 0.05f;
		}
		
		if(soundOnOffWait == true){
			soundOnOffWait = false;
		}
		
		if(target_ui_lock == null){
			// Missing markers are re-created from Resources at x 22, turned 270 degrees about x.
			target_ui_lock = Instantiate(Resources.Load("Prefabs/target_ui_lock"), new Vector3(22, 0.0f, 0.0f), Quaternion.Euler(270,0,0)) as GameObject;
		}
		if(target_ui == null){
			target_ui = Instantiate(Resources.Load("Prefabs/target_ui"), new Vector3(22, 0.0f, 0.0f), Quaternion.Euler(270,0,0)) as GameObject;
		} 
		
		plane = new Plane(transform.forward, transform.position);
		
		// Places the menu at the world point under the top-right screen corner, shifted by -0.8 in
		// x and -0.65 in y.
		GuiMenu.transform.position = new Vector3(CalcPosition(new Vector2(Screen.width, Screen.height)).x, CalcPosition(new Vector2(Screen.width, Screen.height)).y, GuiMenu.transform.position.z) - new Vector3(0.8f, 0.65f, 0f);
		GuiMenu.GetComponent<UI_menu_gameplay>().menu[5].transform.position = GuiMenu.transform.position + new Vector3(0, 0, -0.1f);
		
		// Each line keeps its other coordinates and follows only its screen edge's world x or y,
		// so the frame fits the current screen size.
		dangerScreenLineL.transform.position = new Vector3(CalcPosition(new Vector2(0, 0)).x, dangerScreenLineL.transform.position.y, dangerScreenLineL.transform.position.z);
		dangerScreenLineR.transform.position = new Vector3(CalcPosition(new Vector2(Screen.width, 0)).x, dangerScreenLineR.transform.position.y, dangerScreenLineR.transform.position.z);
		dangerScreenLineT.transform.position = new Vector3(dangerScreenLineT.transform.position.x, CalcPosition(new Vector2(0, Screen.height)).y, dangerScreenLineT.transform.position.z) + new Vector3(0, 0.2f, 0);
		dangerScreenLineB.transform.position = new Vector3(dangerScreenLineB.transform.position.x, CalcPosition(new Vector2(Screen.width, 0)).y, dangerScreenLineB.transform.position.z);
		

		GuiMenuClose.transform.position = GuiMenu.transform.position;

		
		// h_end_switcher makes this block run once; stop_Time freezes time 2 seconds later, after
		// the failure animation and sound have started.
		if(h_index <= 0 && h_end_switcher == true) {
			gameOver = true;
			failedUiGroup[0].animation.Play();
			failedUiGroup[0].GetComponent<AudioSource>().Play();
			failedUiGroup[1].renderer.enabled = true;
			failedUiGroup[2].renderer.enabled = true;
			failedUiGroup[2].collider.enabled = true;
			failedUiGroup[3].renderer.enabled = true;
			failedUiGroup[3].collider.enabled = true;

			StartCoroutine(stop_Time(2));
			h_end_switcher = false;
		}

		// The spawners check loadingMicrorobots every frame, so clearing it ends spawning.
		if(m_index <= 0) {
			loadingMicrorobots = false;
			completeLevel_b = true;
		}
	}

	void OnGUI() {
		if(menuIsOpen == false){
			// The second and third boxes take their widths from h_index and m_index, so changes to
			// those values resize the drawn bars.
			GUI.Box(new Rect(Screen.width/15, Screen.height/115f, Screen.width/1.3f, Screen.height/24), string.Empty, gui_bg);
			GUI.Box(new Rect(Screen.width/1.444f, Screen.height/55f, h_index, Screen.height/48), string.Empty, health_line);
			GUI.Box(new Rect(Screen.width/5.35f, Screen.height/55f, m_index, Screen.height/48), string.Empty, microbes_line);
		}
	}

	IEnumerator TimerRestart(float seconds){
		yield return new WaitForSeconds(0.5f);
		GuiMicrobesLineMover.GetComponent<GUI_line_microbes_mover>().moverActive = false;
		// Adds the starting amount instead of resetting, so a counter at -1 becomes 4 with the
		// default of 5.
		mCountToDmg = mCountToDmg + Start_mCountToDmg;
		timer = true;
	}

	IEnumerator dangerScreenOff(float seconds){
		yield return new WaitForSeconds(0.5f);
		if(dangerCount <= 0){
			dangerScreen = false;
		}
	}

	IEnumerator stop_Time(float seconds){
		yield return new WaitForSeconds(2);
		// With timeScale at 0, scaled waits and deltaTime-based motion stop, freezing play after
		// game over.
		Time.timeScale = 0;
		GuiHealthLineMover.GetComponent<GUI_line_health_mover>().ui_health_danger_red.renderer.enabled = true;
	}
}
