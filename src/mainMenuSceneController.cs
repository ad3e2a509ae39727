/*
 * Loads the main menu's saved settings and keeps the how-to-play exit button pinned near the
 * top-right corner of the screen. Start reads language, last level, sound flag and microbe total
 * from PlayerPrefs, each with a default, and enables or disables the camera's AudioListener to
 * match the sound flag. The public fields are shared state that each menu button reads and toggles
 * through this component. Update rebuilds a static plane every frame before CalcPosition casts
 * screen rays onto it.
 */
using System;
using UnityEngine;

public class mainMenuSceneController : MonoBehaviour 
{
   
	public GameObject startGameButton;
	public GameObject continueGameButton;
	public GameObject newGameButton;
	public GameObject exitGameButton;
	public GameObject aboutButton;
	public GameObject bg;
	public GameObject howToPlayBg;
	public GameObject howToPlayExitButton;
	public GameObject selectionGlow;
	public GameObject selectionSign;
	public GameObject selectionSign2;
	public GameObject menuLine;
	public GameObject loadingText;

	/// <summary>
	/// Rest positions for the hover highlight; buttons move the glow and signs back here on mouse
	/// exit and after every click.
	/// </summary>
	public Vector3 startPosSelectionGlow;
	public Vector3 startPosSelectionSign;
	public Vector3 startPosSelectionSign2;

	public GameObject moviePlane;

	public bool ready4Load;

	public AudioClip[] sounds;

	public string putToSave = "Assets/Resources/SaveGame/save.mw";
	public int lastLevelPlayed = 1;
	public int destroyed_microbes_totally;
	public bool sound_on_off;
	public string language;

	/// <summary>
	/// Static and rebuilt in Update, so CalcPosition gives correct results only after an Update has
	/// set it for the current transform.
	/// </summary>
	private static Plane plane;

	private void Start () 
	{
		if(PlayerPrefs.HasKey("language"))
		{
			language = PlayerPrefs.GetString("language");
		}
		else 
		{
			language = "eng";
		}
		

		if(PlayerPrefs.HasKey("lastLevelPlayed"))
		{
			lastLevelPlayed = PlayerPrefs.GetInt("lastLevelPlayed");
		}
		else 
		{
			lastLevelPlayed = 1;
		}

		if(PlayerPrefs.HasKey("sound_on_off"))
		{
			// The flag is stored as a string and parsed by Convert.ToBoolean, so only text such as
			// "true" or "false" is accepted.
			sound_on_off = Convert.ToBoolean(PlayerPrefs.GetString("sound_on_off"));
		}
		else 
		{
			sound_on_off = true;
		}

		if(PlayerPrefs.HasKey("destroyed_microbes_totally"))
		{
			destroyed_microbes_totally = PlayerPrefs.GetInt("destroyed_microbes_totally");
		}
		else 
		{
			destroyed_microbes_totally = 0;
		}

		if(sound_on_off == true)
		{
			Camera.main.GetComponent<AudioListener> ().enabled= true;
		}

		if(sound_on_off == false)
		{
			Camera.main.GetComponent<AudioListener> ().enabled= false;
		}

		// Looked up by scene name, replacing any references assigned in the Inspector.
		selectionGlow = GameObject.Find("main_menu_selection_glow");
		selectionSign= GameObject.Find("main_menu_selection_sign");
		selectionSign2 = GameObject.Find("main_menu_selection_sign2");

		startPosSelectionGlow = new Vector3(6.63f, -8.35f, -0.69f);
		startPosSelectionSign = new Vector3(20.54f, -8.64f, -0.15f);
		startPosSelectionSign2 = new Vector3(25.21f, -8.64f, -0.15f);
	}

	public Vector3 CalcPosition (Vector2 screenPos) 
	{
		// Casts from the camera through the screen point and returns where the ray meets the
		// plane; if the ray misses (parallel or behind), the result is Vector3.zero.
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float distance;
		Vector3 hitPoint = Vector3.zero;
		
		if (plane.Raycast(ray, out distance)) 
		{
			hitPoint = ray.GetPoint(distance);
		}
		return hitPoint;
	}

	private void Update()
	{
		plane = new Plane(transform.forward, transform.position);
		// Projects the top-right screen corner onto the plane and offsets it inward, keeping the
		// button's own z; a corner hit at (10, 6) puts the button at (9.2, 5.35).
		howToPlayExitButton.transform.position = new Vector3(CalcPosition( new Vector2( Screen.width, Screen.height ) ).x, 
		                                                     CalcPosition( new Vector2( Screen.width, Screen.height ) ).y,
		                                                     howToPlayExitButton.transform.position.z) - new Vector3(0.8f, 0.65f, 0);

	}
}
