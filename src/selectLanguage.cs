/*
 * Handles clicks on the language screen according to the clicked object's name. The rus and eng
 * objects write the language and the save-option flag to PlayerPrefs and load the matching main
 * menu scene. save_rus and save_eng flip that flag on the selectLanguageSceneCtrl of the
 * SceneController object. sceneController.Start reads this language string back, using eng when
 * the key is missing.
 */
using UnityEngine;
using System.Collections;

public class selectLanguage : MonoBehaviour {

public GameObject sceneCtrl;
public bool buttonIsActive = true;

	// Use this for initialization
	void Start () {
		sceneCtrl = GameObject.Find("SceneController");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
	if(Input.GetMouseButton (0)){
				if(gameObject.name == "rus"){
				PlayerPrefs.SetString("language", "rus");
				// The flag is written as the string "True" or "False" through Convert.ToString.
				PlayerPrefs.SetString("saveLanguageOption", System.Convert.ToString(sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew));
				PlayerPrefs.Save();
				Application.LoadLevel("MainMenu_mobile");
			}
				if(gameObject.name == "eng"){
				PlayerPrefs.SetString("language", "eng");
					PlayerPrefs.SetString("saveLanguageOption", System.Convert.ToString(sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew));
				PlayerPrefs.Save();
				Application.LoadLevel("MainMenu_mobile_eng");
			}
				if(gameObject.name == "save_rus" && buttonIsActive == true){
				sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew = !sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew;
				// Blocks further toggles from this object until reActivateButton lifts the lock
				// 0.8 seconds later.
				buttonIsActive = false;
				StartCoroutine(reActivateButton(0.8f));
			}
				if(gameObject.name == "save_eng" && buttonIsActive == true){
				sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew = !sceneCtrl.GetComponent<selectLanguageSceneCtrl>().saveLanguageOptionNew;
				buttonIsActive = false;
				StartCoroutine(reActivateButton(0.8f));
			}
		}
	}

	IEnumerator reActivateButton(float second){
		yield return new WaitForSeconds(0.8f);
		buttonIsActive = true;
	}
}
