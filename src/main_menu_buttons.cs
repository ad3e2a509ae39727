/*
 * Gives each main-menu button its click and hover behaviour, chosen by the string in buttonName,
 * while all shared menu state lives on the scene controller found by name. The start button shows
 * continue and new-game choices when saved progress is past level 1, or goes straight to the game
 * at level 1. New game resets the saved progress first. startGame hides the menu and shows loading
 * text, then after one second a full-screen intro movie plays for the chosen language, and after
 * the frame ends the matching level loads asynchronously. Hovering moves a glow and two side signs
 * around the button, and leaving or clicking returns them to rest positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class main_menu_buttons : MonoBehaviour 
{
	public string buttonName; 
	public GameObject sceneCtrl;
	public bool buttonActive;

	[HideInInspector]
	public Vector3 newLineStartPos;

	private void Start () 
	{
		// The controller is found by object name, so a scene without "sceneController" fails with
		// a NullReferenceException on the next line.
		sceneCtrl = GameObject.Find("sceneController");
		newLineStartPos = sceneCtrl.GetComponent<mainMenuSceneController>().menuLine.transform.position;

		// Starts false so the continue button ignores clicks until ButtonActiveBack sets it 0.6 s
		// after the start button reveals it.
		buttonActive = false;
	}
	
	private void Update () 
	{
	}

	private void OnMouseDown()
	{
		// The click sound is assigned only while the left button is held, but Play runs for every
		// click, replaying whatever clip is set.
		if(Input.GetMouseButton(0))
		{
			sceneCtrl.GetComponent<AudioSource>().clip = sceneCtrl.GetComponent<mainMenuSceneController>().sounds[0];
			
		}
		sceneCtrl.GetComponent<AudioSource>().Play();

		// Branches on saved progress: above 1 offers continue and new game; exactly 1 starts at
		// once; below 1 only logs. A save at level 3 shows both choices and moves the exit button.
		if(buttonName == "startGame")
		{
			if(sceneCtrl.GetComponent<mainMenuSceneController>().lastLevelPlayed < 1)
			{
				Debug.Log("startGame");
			}

			if(sceneCtrl.GetComponent<mainMenuSceneController>().lastLevelPlayed > 1)
			{
				sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.renderer.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.collider.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.transform.position = new Vector3(4.811994f, -3.715765f, -0.6726084f);
				sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.renderer.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.collider.enabled = false;

				sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.renderer.enabled = true;
				sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.collider.enabled = true;

				sceneCtrl.GetComponent<mainMenuSceneController>().continueGameButton.renderer.enabled = true;
				sceneCtrl.GetComponent<mainMenuSceneController>().continueGameButton.collider.enabled = true;

				// Delays enabling continue, so the click that revealed it cannot also trigger it.
				StartCoroutine(ButtonActiveBack(0.6f));
			}

			if(sceneCtrl.GetComponent<mainMenuSceneController>().lastLevelPlayed == 1)
			{
				sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.renderer.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.collider.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.transform.position = new Vector3(4.811994f, -3.715765f, -0.6726084f);
				sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.renderer.enabled = false;
				sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.collider.enabled = false;

				sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.renderer.enabled = true;
				sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.collider.enabled = true;

				startGame();
			}
		}	
	
		if(buttonName == "continueGame" && buttonActive == true)
		{
			startGame();
		}

		// Resets saved progress to level 1, sound on and zero microbes; "true" matches what the
		// controller parses, and Save writes the values before the level loads.
		if(buttonName == "newGame")
		{
			PlayerPrefs.SetInt("lastLevelPlayed", 1);
			PlayerPrefs.SetString("sound_on_off", "true");
			PlayerPrefs.SetInt("destroyed_microbes_totally", 0);
			PlayerPrefs.Save();
			startGame();
		}

		if(buttonName == "exit")
		{
			Debug.Log("exit");
			// Application.Quit has no effect when running in the Editor, hence the log line.
			Application.Quit();
		}

		// Swaps the menu for the how-to-play screen; its exit button's position is kept at the
		// top-right corner by the controller's Update.
		if(buttonName == "howToPlay")
		{
			Debug.Log("about");
			sceneCtrl.GetComponent<mainMenuSceneController>().bg.renderer.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayExitButton.collider.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayExitButton.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().selectionGlow.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionGlow;
			sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.renderer.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.collider.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.renderer.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.collider.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.renderer.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.collider.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayBg.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().menuLine.renderer.enabled = false;
		}

		// Reverses the how-to-play swap, re-enabling the main buttons, background and menu line.
		if(buttonName == "howToPlayExitButton")
		{
			Debug.Log("aboutExit");
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayExitButton.collider.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayExitButton.renderer.enabled = false;
			sceneCtrl.GetComponent<mainMenuSceneController>().howToPlayBg.renderer.enabled = false; 
			sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.collider.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.collider.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.collider.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().bg.renderer.enabled = true;
			sceneCtrl.GetComponent<mainMenuSceneController>().menuLine.renderer.enabled = true;
		}
		
		// Runs after every click so the highlight does not stay on a button the click has just
		// hidden.
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionGlow.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionGlow;
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign2.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionSign2;
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionSign;
	}

	private void OnMouseEnter()
	{
		// The how-to-play exit button gets no hover highlight.
		if(buttonName != "howToPlayExitButton")
		{
			Debug.Log("OnMouseEnter");
			sceneCtrl.GetComponent<mainMenuSceneController>().selectionGlow.transform.position = gameObject.transform.position;
			// Signs go to the collider's left and right edges at its vertical centre; bounds
			// spanning x 2 to 6 with centre y 1 place them at (2, 1) and (6, 1).
			sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign2.transform.position = new Vector3(gameObject.collider.bounds.max.x, gameObject.collider.bounds.center.y, gameObject.transform.position.z);
			sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign.transform.position = new Vector3(gameObject.collider.bounds.min.x, gameObject.collider.bounds.center.y, gameObject.transform.position.z);
		}
	}

	private void OnMouseExit()
	{
		Debug.Log("OnMouseExit");
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionGlow.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionGlow;
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign2.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionSign2;
		sceneCtrl.GetComponent<mainMenuSceneController>().selectionSign.transform.position = sceneCtrl.GetComponent<mainMenuSceneController>().startPosSelectionSign;
	}
	
	IEnumerator loadLevel1()
	{
		
		// The coroutine yields once and ends; the asynchronous load continues on its own.
		Application.LoadLevelAsync("Micro1_mobile");
		yield return false;
		
	}

	IEnumerator loadLevel1_eng()
	{
		
		Application.LoadLevelAsync("Micro1_mobile_eng");
		yield return false;
		
		
	}
	
	private void startGame()
	{
		// Started before the menu is hidden, but since it waits a second, all the hiding below
		// happens in this same frame.
		StartCoroutine(introPlay(1));
		sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().newGameButton.collider.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().continueGameButton.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().continueGameButton.collider.enabled = false;

		sceneCtrl.GetComponent<mainMenuSceneController>().bg.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().startGameButton.collider.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().exitGameButton.collider.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().aboutButton.collider.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().menuLine.renderer.enabled = false;
		sceneCtrl.GetComponent<mainMenuSceneController>().loadingText.renderer.enabled = true;
	}

	IEnumerator introPlay(float seconds)
	{
		// Waits one second of scaled time before the movie.
		yield return new WaitForSeconds(1);
		introPlayMobile();
	}

	private void introPlayMobile()
	{
		// Only "rus" and "eng" are matched; the movie plays full screen and can be skipped by
		// input.
		if(sceneCtrl.GetComponent<mainMenuSceneController>().language == "rus")
		{
			Handheld.PlayFullScreenMovie("intro_mobile.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}

		if(sceneCtrl.GetComponent<mainMenuSceneController>().language == "eng")
		{
			Handheld.PlayFullScreenMovie("intro_mobile_eng.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		}

		// Started by name, so StopCoroutine with the same string could cancel it.
		StartCoroutine("PlayVideoCoroutine");
	}
	
	IEnumerator PlayVideoCoroutine()
	{
		// Waits for the end of the frame after introPlayMobile's movie call before loading, so the
		// level is requested once playback returns.
		yield return new WaitForEndOfFrame();
		
		Debug.Log("intro is done");
		// Uses the same language test as the movie choice to pick the level scene.
		if(sceneCtrl.GetComponent<mainMenuSceneController>().language == "rus")
		{
			StartCoroutine("loadLevel1");
		}

		if(sceneCtrl.GetComponent<mainMenuSceneController>().language == "eng")
		{
			StartCoroutine("loadLevel1_eng");
		}
	}

	IEnumerator ButtonActiveBack(float seconds)
	{
		yield return new WaitForSeconds(0.6f);
		// Sets the flag on the continue button found by name, not on this instance, which is the
		// start button running the coroutine.
		GameObject.Find("F_ContinueGame").GetComponent<main_menu_buttons>().buttonActive = true;
	}
}
