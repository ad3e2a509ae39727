/*
 * Moves a health-bar marker to the left while active, removes the health-count blocks it runs
 * into, and flashes a red danger overlay on every trigger contact. Update handles the movement and
 * OnTriggerEnter handles the contacts. Two coroutines time the overlay: one hides the short flash,
 * the other freezes the game for the failure screen. Hitting the end trigger sets moverFinish,
 * which stops movement for good, flags gameOver on the scene controller and reveals its
 * failedUiGroup entries 0 to 3.
 */
using UnityEngine;
using System.Collections;

public class GUI_line_health_mover : MonoBehaviour {

	public GameObject sceneController;
	public bool moverActive;
	private bool moverFinish;
	public GameObject ui_health_danger_red;

	// Use this for initialization
	void Start () {
		// The marker stays still until another script sets moverActive true after start.
		moverActive = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (moverActive == true && moverFinish == false){
			// Dividing by 10 gives 0.1 units per second, independent of frame rate.
			transform.Translate(Vector3.left * Time.deltaTime / 10);
		}
	}

	IEnumerator showFailed_Ui(float seconds){
		yield return new WaitForSeconds(seconds);
		// Pausing here, after the wait, lets the failure animation and sound run for 2 seconds
		// first.
		Time.timeScale = 0;
		ui_health_danger_red.renderer.enabled = true;
	}

	IEnumerator reHide_danger_red(float seconds){
		yield return new WaitForSeconds(seconds);
		ui_health_danger_red.renderer.enabled = false;
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("gui_block_health_count")){
			Destroy(col.gameObject);
		}

		// This runs for any collider, not only count blocks, and each contact starts its own 0.5 s
		// hide.
		ui_health_danger_red.renderer.enabled = true;
		StartCoroutine(reHide_danger_red(0.5f));
		
		if (col.gameObject.name == "gui_block_health_end_trigger"){
			moverFinish = true;
			this.sceneController.GetComponent<sceneController>().gameOver = true;
			StartCoroutine(showFailed_Ui(2f));
			this.sceneController.GetComponent<sceneController>().failedUiGroup[0].animation.Play();
			this.sceneController.GetComponent<sceneController>().failedUiGroup[0].GetComponent<AudioSource>().Play();
			this.sceneController.GetComponent<sceneController>().failedUiGroup[1].renderer.enabled = true;
			this.sceneController.GetComponent<sceneController>().failedUiGroup[2].renderer.enabled = true;
			this.sceneController.GetComponent<sceneController>().failedUiGroup[2].collider.enabled = true;
			this.sceneController.GetComponent<sceneController>().failedUiGroup[3].renderer.enabled = true;
			this.sceneController.GetComponent<sceneController>().failedUiGroup[3].collider.enabled = true;
		}
	}
}
