/*
 * Watches the scene controller for both completion flags and plays the level-complete sequence
 * once. Below level 6 it shows and enables uiElements 0 to 4, then plays this object's sound and
 * animation. From level 6 on it starts endTitle, which shows the final title and its sound, moves
 * the button in uiElements[3] under the camera target and hides the gameplay menu. From Awake, a
 * coroutine started 2 seconds in rewrites the completion text in uiElements[1] to match the level
 * and language.
 */
using UnityEngine;
using System.Collections;

public class Ui_completeCtrl : MonoBehaviour {

	public GameObject sceneCtrl;
	public GameObject[] uiElements;
	public GameObject cameraTarget;
	
	[HideInInspector] public bool playback;
	
	/// <summary>
	/// This latch makes the completion branch run on only one frame, even though both flags stay
	/// true.
	/// </summary>
	private bool completeLevel_s;
	
	[HideInInspector] public bool switcher = true;
	[HideInInspector] public bool switcher2 = true;
	
	// Use this for initialization
	void Start () {
	}

	void Awake(){
		StartCoroutine(wait(2f));
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both flags must be set together: completeLevel_a while no microrobots remain, and
		// completeLevel_b after the progress end trigger.
		if (sceneCtrl.GetComponent<sceneController>().completeLevel_b && 
		sceneCtrl.GetComponent<sceneController>().completeLevel_a &&
		completeLevel_s == false){
			
			if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed < 6){
				this.sceneCtrl.GetComponent<sceneController>().complete = true;
				this.gameObject.GetComponent<AudioSource>().Play();
				uiElements[0].renderer.enabled = true;
				uiElements[1].renderer.enabled = true;
				uiElements[2].renderer.enabled = true;
				uiElements[3].renderer.enabled = true;
				uiElements[3].collider.enabled = true;
				uiElements[4].renderer.enabled = true;
				uiElements[4].collider.enabled = true;
				this.animation.Play();
				completeLevel_s = true;
			}
	
			// Because completeLevel_s is already set in the first branch, at most one of the two
			// branches runs.
			if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed >= 6){
				completeLevel_s = true;
				this.sceneCtrl.GetComponent<sceneController>().complete = true;
				// switcher2 becomes false only inside endTitle, so it does not block repeat starts
				// made before endTitle finishes.
				if (switcher2 == true){
					StartCoroutine(endTitle(3f));
				}
			}
		}
	}
	
	
	/// <summary>
	/// Waits a fixed 2 seconds, ignoring the seconds argument, and sets text only for levels 2 to
	/// 6; other levels keep the existing text. At level 6 only the Russian branch exists, and it
	/// also fills uiElements[2].
	/// </summary>
	IEnumerator wait(float seconds) {
		yield return new WaitForSeconds(2.0f);
	
		if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed == 2){
			if (this.sceneCtrl.GetComponent<sceneController>().language == "rus"){
		        uiElements[1].GetComponent<TextMesh>().text = "ОСТАНОВЛЕНА 2 ВОЛНА МИКРОМАШИН.  ОСТАЛОСЬ ЕЩЁ 4 ВОЛНЫ";
	        }
	        else{
	        	uiElements[1].GetComponent<TextMesh>().text = "2 WAVE OF MICROMACHINES BEEN STOPPED. STILL REMAINS 4 WAVES";
	        }
	    }
	    
	    if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed == 3){
	    	if (this.sceneCtrl.GetComponent<sceneController>().language == "rus"){
        		uiElements[1].GetComponent<TextMesh>().text = "ОСТАНОВЛЕНА 3 ВОЛНА МИКРОМАШИН.  ОСТАЛОСЬ ЕЩЁ 3 ВОЛНЫ";
	        }
	        else{
	        	uiElements[1].GetComponent<TextMesh>().text = "3 WAVE OF MICROMACHINES BEEN STOPPED. STILL REMAINS 3 WAVES";
	        }
	    }
	    
	    if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed == 4){
	    	if (this.sceneCtrl.GetComponent<sceneController>().language == "rus"){
        		uiElements[1].GetComponent<TextMesh>().text = "ОСТАНОВЛЕНА 4 ВОЛНА МИКРОМАШИН.  ОСТАЛОСЬ ЕЩЁ 2 ВОЛНЫ";
	        }
	        else{
	        	uiElements[1].GetComponent<TextMesh>().text = "4 WAVE OF MICROMACHINES BEEN STOPPED. STILL REMAINS 2 WAVES";
	        }
	    }
	    
	    if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed == 5){
	    	if (this.sceneCtrl.GetComponent<sceneController>().language == "rus"){
		        uiElements[1].GetComponent<TextMesh>().text = "ОСТАНОВЛЕНА 5 ВОЛНА МИКРОМАШИН.  ОСТАЛОСЬ ЕЩЁ 1 ВОЛНА";
	        }
	        else{
	        	uiElements[1].GetComponent<TextMesh>().text = "5 WAVE OF MICROMACHINES BEEN STOPPED. STILL REMAINS 1 WAVES";
	        }
	    }
	    
	    if (this.sceneCtrl.GetComponent<sceneController>().lastLevelPlayed == 6){
	        if (this.sceneCtrl.GetComponent<sceneController>().language == "rus"){
		        uiElements[1].GetComponent<TextMesh>().text = "ОСТАНОВЛЕНЫ ВСЕ ВОЛНЫ, ЭТО ПОБЕДА";
		        uiElements[2].GetComponent<TextMesh>().text = "МИКРОВОЙНА ВЫИГРАНА";
	        }
	    }
    }
    
    /// <summary>
    /// Making the main camera's rigidbody kinematic stops physics from moving it, 2 seconds after
    /// the end title.
    /// </summary>
    IEnumerator cameraTargetMoveOff(float seconds){
    	yield return new WaitForSeconds(2.0f);
    	Camera.main.rigidbody.isKinematic = true;
    }
    
    IEnumerator endTitle(float seconds){
    	yield return new WaitForSeconds(3.0f);
    	uiElements[5].renderer.enabled = true;
    	
    	// The playback flag keeps the title sound from restarting if this coroutine runs more than
    	// once.
    	if (playback == false){
    		uiElements[5].GetComponent<AudioSource>().Play();
    		playback = true;
    	}
    	
   	    uiElements[3].renderer.enabled = true;
	    uiElements[3].collider.enabled = true;
	    // Parenting to cameraTarget first means the world position set next is kept relative to
	    // the target as it moves.
	    uiElements[3].transform.parent = cameraTarget.transform;
	    uiElements[3].transform.position = new Vector3(-2.632627f, -4.0f, -3.5f);
	    
		this.sceneCtrl.GetComponent<sceneController>().GuiMenu.renderer.enabled = false;
		this.sceneCtrl.GetComponent<sceneController>().GuiMenu.collider.enabled = false;

    	// switcher lets the camera freeze start once, and clearing switcher2 stops Update from
    	// starting further endTitle runs.
    	if (switcher){
    	    StartCoroutine(cameraTargetMoveOff(2.0f));
    		switcher = false;
    		switcher2 = false;
    	}
    	
    }
}
