using UnityEngine;

public class GUI_line_microbes_mover : MonoBehaviour {

	public GameObject sceneController;
	public bool moverActive;
	private bool moverEndHit = true;
	/// <summary>
	/// Awake sets the divisor: level 3 gives 12, so 1/12 unit per second. Levels up to 1 give 2, so
	/// 0.5 unit per second.
	/// </summary>
	int factor = 2;

	// Use this for initialization
	void Start () {
		moverActive = false;
	}
	
	/// <summary>
	/// Awake runs before sceneController.Start has read the saved level, so the level is read from
	/// PlayerPrefs here; a missing key gives 0 and so factor 2.
	/// </summary>
	void Awake () {
		if (PlayerPrefs.GetInt("lastLevelPlayed") > 1){
			factor = PlayerPrefs.GetInt("lastLevelPlayed") * 4;
		}
		if (PlayerPrefs.GetInt("lastLevelPlayed") <= 1){
			factor = 2;
		}
	}	
	
	// Update is called once per frame
	void Update () {
		if (moverActive == true && this.sceneController.GetComponent<sceneController>().loadingMicrorobots == true
		
		){
			transform.Translate(Vector3.left * Time.deltaTime / factor);

		}
		
		// This is recomputed every frame, so it goes false again if the microrobots array refills.
		if (this.sceneController.GetComponent<sceneController>().microrobots.Length == 0){
			this.sceneController.GetComponent<sceneController>().completeLevel_a = true;
		}
		else{
			this.sceneController.GetComponent<sceneController>().completeLevel_a = false;
		}
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("gui_block_microbes_count")){
			Destroy(col.gameObject);
		}
		
		// Only the end trigger stops the spawners and marks the progress as complete.
		if (col.gameObject.name == "gui_block_microbes_end_trigger"){
			this.sceneController.GetComponent<sceneController>().loadingMicrorobots = false;
			this.sceneController.GetComponent<sceneController>().completeLevel_b = true;
		}
	}
}
