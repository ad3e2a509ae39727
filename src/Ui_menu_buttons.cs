/*
 * One script serves many menu buttons and picks its behaviour from the GameObject's name, so
 * renaming an object in the scene changes or removes what it does. Start looks up the
 * sceneController object by name, and every method then reads or writes that controller's shared
 * flags: soundOn, language, gamePause and menuIsOpen. Clicks show and hide panels by switching the
 * renderers and colliders of UI_menu_gameplay's menu[] and bg[] entries, or they save progress to
 * PlayerPrefs before loading a level or quitting. Hovering moves the controller's two selection
 * signs to the button's edges, and leaving puts them back.
 */
using UnityEngine;

public class Ui_menu_buttons : MonoBehaviour {
	public GameObject UI_menu_gameplay;
	public GameObject sceneCtrl;
	// Use this for initialization
	void Start () {
		// The lookup is by exact object name, so every branch below depends on an object called
		// "sceneController" existing when Start runs.
		sceneCtrl = GameObject.Find("sceneController");
		// The restart button starts unclickable; its OnMouseDown branch can only run after its
		// collider is enabled again.
		if(gameObject.name == "Ui_failed_restart_button")	gameObject.collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name == "Ui_on_off_sounds"){
			// The label is rebuilt every frame, so it follows soundOn and language whatever
			// changes them. A Russian label is used when language is "rus", and English otherwise.
			if(sceneCtrl.GetComponent<sceneController>().soundOn){
				if(sceneCtrl.GetComponent<sceneController>().language == "rus"){
					gameObject.GetComponent<TextMesh>().text = "ЗВУК ОТКЛЮЧИТЬ";	
				}else{
					gameObject.GetComponent<TextMesh>().text = "SOUND OFF";
				}
			}
			if(!sceneCtrl.GetComponent<sceneController>().soundOn){
				if(sceneCtrl.GetComponent<sceneController>().language == "rus"){
					gameObject.GetComponent<TextMesh>().text = "ЗВУК ВКЛЮЧИТЬ";	
				}else{
					gameObject.GetComponent<TextMesh>().text = "SOUND ON";
				}
			}
		}
	}
	void OnMouseDown(){
		// Actions run only while the left mouse button is held.
		if(Input.GetMouseButton(0)){
			if(gameObject.name == "Ui_exit_button"){
				Debug.Log("exit button active");
				Application.Quit();
			}
			if(gameObject.name == "Ui_how_to_play"){
				Debug.Log("how_to_play button active");
				// Opening the how-to-play panel shows menu[7] and makes it clickable, hides
				// menu[0] to menu[4] and their colliders, hides menu[5], and swaps bg[7] in for
				// the background at randomBgIndex.
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[7].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[7].collider.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[4].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[4].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[5].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg[7].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg[UI_menu_gameplay.GetComponent<UI_menu_gameplay>().randomBgIndex].renderer.enabled = false;
			}
			// Closing the panel reverses the swap, but it restores only menu[0] to menu[3] as
			// visible and clickable.
			if(gameObject.name == "gui_menu_close"){
				Debug.Log("how_to_play closed");
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg[UI_menu_gameplay.GetComponent<UI_menu_gameplay>().randomBgIndex].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg[7].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[7].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[7].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].collider.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].collider.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].collider.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].collider.enabled = true;
			}
			if(gameObject.name == "Ui_complete_exit_button"){
				Debug.Log("complete exit button active");
				// The stored kill total becomes the controller's total plus this session's
				// qtyOfAnnihilated. The level is saved one higher, so 3 is saved as 4, and soundOn
				// is saved as the string "True" or "False".
				PlayerPrefs.SetInt("destroyed_microbes_totally", sceneCtrl.GetComponent<sceneController>().destroyed_microbes_totally + sceneCtrl.GetComponent<sceneController>().qtyOfAnnihilated);
				PlayerPrefs.SetInt("lastLevelPlayed", sceneCtrl.GetComponent<sceneController>().lastLevelPlayed+1);
				PlayerPrefs.SetString("sound_on_off", System.Convert.ToString(sceneCtrl.GetComponent<sceneController>().soundOn));
				PlayerPrefs.Save();
				Application.Quit();
			}
			if(gameObject.name == "Ui_load_next_lvl_button"){
				PlayerPrefs.SetInt("destroyed_microbes_totally", sceneCtrl.GetComponent<sceneController>().destroyed_microbes_totally + sceneCtrl.GetComponent<sceneController>().qtyOfAnnihilated);
				PlayerPrefs.SetInt("lastLevelPlayed", sceneCtrl.GetComponent<sceneController>().lastLevelPlayed+1);
				PlayerPrefs.SetString("sound_on_off", System.Convert.ToString(sceneCtrl.GetComponent<sceneController>().soundOn));
				PlayerPrefs.Save();
				Debug.Log("next wawe");
				if(sceneCtrl.GetComponent<sceneController>().language == "rus"){
					// The scene to load depends on language: "rus" loads the Russian scene and any
					// other value loads the English one.
					Application.LoadLevel("Micro1_mobile"); 
				}else{
					Application.LoadLevel("Micro1_mobile_eng"); 
				}
				// Time.timeScale carries over between scene loads, so it is set back to 1 so that
				// the next level runs at normal speed.
				Time.timeScale = 1f;
			}
			if(gameObject.name == "Ui_continue_button"){
				Debug.Log("continue button active");
				// Time resumes only if the game is not over, but the rest of the branch still
				// clears the pause and closes the menu.
				if(!sceneCtrl.GetComponent<sceneController>().gameOver){
					Time.timeScale = 1f;
				}//if game not over
				sceneCtrl.GetComponent<sceneController>().gamePause = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg_black.renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().bg[UI_menu_gameplay.GetComponent<UI_menu_gameplay>().randomBgIndex].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[0].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[1].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[2].collider.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].renderer.enabled = false;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[3].collider.enabled = false;
				// menu[4] is the only menu entry that is shown and made clickable on resume.
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[4].renderer.enabled = true;
				UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[4].collider.enabled = true;
				// Both target markers are shown again when the menu closes.
				sceneCtrl.GetComponent<sceneController>().target_ui.renderer.enabled = true;
				sceneCtrl.GetComponent<sceneController>().target_ui_lock.renderer.enabled = true;
				sceneCtrl.GetComponent<sceneController>().menuIsOpen = false;
			}
			if(gameObject.name == "Ui_failed_restart_button"){
				Debug.Log("failed_restart");
				if(sceneCtrl.GetComponent<sceneController>().language == "rus"){
					Application.LoadLevel("Micro1_mobile"); 
				}else{
					Application.LoadLevel("Micro1_mobile_eng"); 
				}
				
				Time.timeScale = 1f;
			}
			if(gameObject.name == "Ui_failed_exit_button" || gameObject.name == "Ui_exit_button"){
				Debug.Log("exit");
				Application.Quit();
			}
			if(gameObject.name == "Ui_on_off_sounds"){
				// soundOnOffWait stops one click from flipping the sound twice. When sound is on,
				// the first branch sets soundOn false and the wait flag true, so the second
				// branch's condition then fails. The click therefore only turns sound off, and no
				// toggle happens while the flag stays true.
				if(sceneCtrl.GetComponent<sceneController>().soundOn && !sceneCtrl.GetComponent<sceneController>().soundOnOffWait){
					Debug.Log("soundOff");
					AudioListener.volume = 0;
					sceneCtrl.GetComponent<sceneController>().soundOn = false;
					sceneCtrl.GetComponent<sceneController>().soundOnOffWait = true;
					PlayerPrefs.SetString("sound_on_off", System.Convert.ToString(sceneCtrl.GetComponent<sceneController>().soundOn));
					PlayerPrefs.Save();
				}
				if(!sceneCtrl.GetComponent<sceneController>().soundOn && !sceneCtrl.GetComponent<sceneController>().soundOnOffWait){
					Debug.Log("soundOn");
					AudioListener.volume = 1;
					sceneCtrl.GetComponent<sceneController>().soundOn = true;
					sceneCtrl.GetComponent<sceneController>().soundOnOffWait = true;
					PlayerPrefs.SetString("sound_on_off", System.Convert.ToString(sceneCtrl.GetComponent<sceneController>().soundOn));
					PlayerPrefs.Save();
				}
			}
		}//mouse button
	}//mouse down
	
	void OnMouseOver(){
		// The right sign is placed at the collider's maximum x and the left sign at its minimum x,
		// both at the vertical centre of the bounds and at the button's own z.
		sceneCtrl.GetComponent<sceneController>().Ui_selectionSignR.transform.position = new Vector3(gameObject.collider.bounds.max.x, gameObject.collider.bounds.center.y, gameObject.transform.position.z);
		sceneCtrl.GetComponent<sceneController>().Ui_selectionSignL.transform.position = new Vector3(gameObject.collider.bounds.min.x, gameObject.collider.bounds.center.y, gameObject.transform.position.z);
	
	}//mouse over
	void OnMouseExit(){
		// Moving the signs back to their stored start positions clears the hover marker.
		sceneCtrl.GetComponent<sceneController>().Ui_selectionSignL.transform.position = sceneCtrl.GetComponent<sceneController>().Ui_selectionSignL_StartPos;
		sceneCtrl.GetComponent<sceneController>().Ui_selectionSignR.transform.position = sceneCtrl.GetComponent<sceneController>().Ui_selectionSignR_StartPos;
		// For the close button, menu[5] acts as a hover highlight; OnMouseEnter shows it and
		// OnMouseExit hides it.
		if(gameObject.name == "gui_menu_close"){
			UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[5].renderer.enabled = false;
		}
	}
	void OnMouseEnter(){
		if(gameObject.name == "gui_menu_close"){
			UI_menu_gameplay.GetComponent<UI_menu_gameplay>().menu[5].renderer.enabled = true;
		}
	}
}
